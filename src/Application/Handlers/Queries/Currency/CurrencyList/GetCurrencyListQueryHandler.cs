/*
 * Returns the repository's currencies inside a successful response. The DTO type is written with
 * its full namespace because this file has no using directive for it.
 */
using Application.Abstractions.EntityRepositories.Currency;
using Application.Helper;
using MediatR;

namespace Application.Handlers.Queries.Currency.CurrencyList;

public sealed class GetCurrencyListQueryHandler
    : IRequestHandler<GetCurrencyListQuery, Response<IReadOnlyList<Domain.External.Dtos.Currency.CurrencyDto>>>
{
    private readonly ICurrencyRepository _repository;

    public GetCurrencyListQueryHandler(ICurrencyRepository repository)
    {
        _repository = repository;
    }

    public async Task<Response<IReadOnlyList<Domain.External.Dtos.Currency.CurrencyDto>>> Handle(GetCurrencyListQuery request, CancellationToken cancellationToken)
    {
        // The list is not inspected, so an empty result still counts as success.
        var lists = await _repository.GetCurrenciesAsync(cancellationToken);

        return new Response<IReadOnlyList<Domain.External.Dtos.Currency.CurrencyDto>>(lists, true, "Currencies retrieved successfully");
    }
}
