/*
 * Parameterless MediatR request for the read-only list of element categories.
 */
using Application.Helper;
using Domain.External.Dtos.Bank;
using MediatR;

namespace Application.Handlers.Queries.Bank;

public sealed record GetElementCategoryListQuery: IRequest<Response<IReadOnlyList<ElementCategoryListDto>>>;
