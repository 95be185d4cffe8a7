/*
 * Reads the currency lookup rows as a read-only list of CurrencyDto.
 */
using Domain.External.Dtos.Currency;

namespace Application.Abstractions.EntityRepositories.Currency;

public interface ICurrencyRepository
{
    Task<IReadOnlyList<CurrencyDto>> GetCurrenciesAsync(CancellationToken cancellationToken);
}
