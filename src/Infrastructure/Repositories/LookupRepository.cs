/*
 * Serves the currency, bank, bank type, element category and transaction type lookups from one
 * context. Each call returns a whole table as a read-only list.
 */
using Application.Abstractions.EntityRepositories.Bank;
using Application.Abstractions.EntityRepositories.Currency;
using Application.Abstractions.EntityRepositories.ElementCategory;
using Domain.External.Dtos.Bank;
using Domain.External.Dtos.Currency;
using Domain.External.Dtos.Transaction;
using Infrastructure.Data;
using Microsoft.EntityFrameworkCore;

namespace Infrastructure.Repositories;

/// <summary>
/// Reads the lookup tables, whose rows are their DTOs.
/// </summary>
internal sealed class LookupRepository(ApplicationDbContext context)
    : ICurrencyRepository, IBankListRepository, IBankTypeListRepository, IElementCategoryRepository, ITransactionTypeListRepository
{
    /// <summary>
    /// AsNoTracking returns rows the context does not watch, so edits to them are never saved; an
    /// empty table gives an empty list.
    /// </summary>
    public async Task<IReadOnlyList<CurrencyDto>> GetCurrenciesAsync(CancellationToken cancellationToken) =>
        await context.Currencies.AsNoTracking().ToListAsync(cancellationToken);

    /// <summary>
    /// Only the bank list is ordered, by BankCode; the other lists come back in whatever order the
    /// database returns.
    /// </summary>
    public async Task<IReadOnlyList<BankListDto>> GetBankListsAsync(CancellationToken cancellationToken) =>
        await context.Banks.AsNoTracking().OrderBy(b => b.BankCode).ToListAsync(cancellationToken);

    public async Task<IReadOnlyList<BankTypeListDto>> GetBankTypeListsAsync(CancellationToken cancellationToken) =>
        await context.BankTypes.AsNoTracking().ToListAsync(cancellationToken);

    public async Task<IReadOnlyList<ElementCategoryListDto>> GetElementCategoryAsync(CancellationToken cancellationToken) =>
        await context.ElementCategories.AsNoTracking().ToListAsync(cancellationToken);

    public async Task<IReadOnlyList<TranactionTypeDto>> GetTransactionTypeListAsync(CancellationToken cancellationToken) =>
        await context.TransactionTypes.AsNoTracking().ToListAsync(cancellationToken);
}
