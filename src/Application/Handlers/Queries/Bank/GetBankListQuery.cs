/*
 * Parameterless MediatR request that asks for a paged list of bank records.
 */
using Application.Helper;
using Domain.External.Dtos.Bank;
using Domain.Models;
using MediatR;

namespace Application.Handlers.Queries.Bank;

public sealed record GetBankListQuery: IRequest<Response<PagedResult<BankListDto>>>;
