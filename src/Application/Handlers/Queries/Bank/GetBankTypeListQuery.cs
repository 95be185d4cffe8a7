/*
 * Parameterless MediatR request for the read-only list of bank types.
 */
using Application.Helper;
using Domain.External.Dtos.Bank;
using MediatR;

namespace Application.Handlers.Queries.Bank;

public sealed record GetBankTypeListQuery: IRequest<Response<IReadOnlyList<BankTypeListDto>>>;
