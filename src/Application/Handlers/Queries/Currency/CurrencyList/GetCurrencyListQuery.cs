/*
 * Parameterless MediatR request for the read-only list of currencies.
 */
using Application.Helper;
using Domain.External.Dtos.Currency;
using MediatR;

namespace Application.Handlers.Queries.Currency.CurrencyList;

public sealed record GetCurrencyListQuery: IRequest<Response<IReadOnlyList<CurrencyDto>>>;
