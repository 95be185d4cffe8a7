/*
 * Gives create, read, update, disable and delete operations over bank accounts, bank statements,
 * reconciliation periods and transaction definitions. Each write calls SaveChangesAsync at once on
 * the injected context, and reads go by primary key or return whole tables.
 */
using Application.Abstractions.EntityRepositories.Bank;
using Application.Abstractions.EntityRepositories.BankStatements;
using Application.Abstractions.EntityRepositories.Periods;
using Application.Abstractions.EntityRepositories.Transaction;
using Domain.Application.Entities.Banking;
using Domain.Application.Entities.Reconciliation;
using Infrastructure.Data;
using Microsoft.EntityFrameworkCore;

namespace Infrastructure.Repositories;

// The banking handlers take no unit of work, so these repositories save their own changes.

internal sealed class BankAccountRepository(ApplicationDbContext context) : IBankAccountRepository
{
    public async Task<BankAccount> CreateAsync(BankAccount bankAccount)
    {
        context.BankAccounts.Add(bankAccount);
        await context.SaveChangesAsync();
        return bankAccount;
    }

    public Task<List<BankAccount>> GetAllAsync() => context.BankAccounts.ToListAsync();

    /// <summary>
    /// FindAsync returns an already tracked entity without a query; otherwise it reads by key, and
    /// it gives null when there is no row.
    /// </summary>
    public async Task<BankAccount?> GetByIdAsync(long accountId) => await context.BankAccounts.FindAsync(accountId);

    public async Task<BankAccount?> UpdateAsync(BankAccount bankAccount)
    {
        // Returns null for an unknown id; otherwise the tracked row receives the incoming values.
        var stored = await GetByIdAsync(bankAccount.AccountId);
        if (stored is null) return null;
        bankAccount.CreatedAt = stored.CreatedAt; // an update keeps the creation time
        // SetValues copies matching scalar properties onto the tracked row, so only values that
        // differ are marked modified; the caller's object is changed too, since its CreatedAt is
        // overwritten, and the stored instance is returned.
        context.Entry(stored).CurrentValues.SetValues(bankAccount);
        await context.SaveChangesAsync();
        return stored;
    }
}

internal sealed class BankStatementRepository(ApplicationDbContext context) : IBankStatementRepository
{
    public async Task CreateAsync(BankStatement bankStatement)
    {
        context.BankStatements.Add(bankStatement);
        await context.SaveChangesAsync();
    }

    public Task<List<BankStatement>> GetAllAsync() => context.BankStatements.ToListAsync();

    public async Task<BankStatement?> GetByIdAsync(long id) => await context.BankStatements.FindAsync(id);

    /// <summary>
    /// Update marks every property modified, so CreatedAt and IsActive are written exactly as
    /// given; if no row has the key, SaveChangesAsync throws DbUpdateConcurrencyException.
    /// </summary>
    public Task UpdateAsync(BankStatement bankStatement)
    {
        context.BankStatements.Update(bankStatement);
        return context.SaveChangesAsync();
    }

    /// <summary>
    /// Removes the row for good, unlike DisableAsync, which only clears IsActive; both return false
    /// for an unknown id.
    /// </summary>
    public async Task<bool> DeleteAsync(long id)
    {
        var stored = await GetByIdAsync(id);
        if (stored is null) return false;
        context.BankStatements.Remove(stored);
        await context.SaveChangesAsync();
        return true;
    }

    public async Task<bool> DisableAsync(long id)
    {
        var stored = await GetByIdAsync(id);
        if (stored is null) return false;
        stored.IsActive = false;
        await context.SaveChangesAsync();
        return true;
    }
}

internal sealed class ReconcilePeriodRepository(ApplicationDbContext context) : IReconcilePeriodRepository
{
    public async Task<ReconcilePeriod> CreateAsync(ReconcilePeriod period)
    {
        context.ReconcilePeriods.Add(period);
        await context.SaveChangesAsync();
        return period;
    }

    public Task<List<ReconcilePeriod>> GetAllAsync() => context.ReconcilePeriods.ToListAsync();

    public async Task<ReconcilePeriod?> GetByIdAsync(long periodId) => await context.ReconcilePeriods.FindAsync(periodId);

    public async Task<bool> DisableAsync(long periodId)
    {
        var stored = await GetByIdAsync(periodId);
        if (stored is null) return false;
        stored.IsActive = false;
        await context.SaveChangesAsync();
        return true;
    }

    /// <summary>
    /// Returns false both for an unknown id and for a period that is already closed, so closing
    /// twice gives true and then false, with no save on the second call.
    /// </summary>
    public async Task<bool> PeriodCloseAsync(long periodId)
    {
        var stored = await GetByIdAsync(periodId);
        if (stored is null || stored.PeriodClosed) return false;
        stored.PeriodClosed = true;
        await context.SaveChangesAsync();
        return true;
    }
}

internal sealed class TransactionDefinitionRepository(ApplicationDbContext context) : ITransactionDefinitionRepository
{
    public async Task<TransactionDefinition> CreateAsync(TransactionDefinition definition)
    {
        context.TransactionDefinitions.Add(definition);
        await context.SaveChangesAsync();
        return definition;
    }

    public Task<List<TransactionDefinition>> GetAllAsync() => context.TransactionDefinitions.ToListAsync();

    /// <summary>
    /// The int id is widened to long for the key lookup, because FindAsync rejects a key value
    /// whose type differs from the key property's type.
    /// </summary>
    public async Task<TransactionDefinition?> GetByIdAsync(int id) => await context.TransactionDefinitions.FindAsync((long)id);

    public async Task<TransactionDefinition?> UpdateAsync(TransactionDefinition definition)
    {
        // Works like BankAccountRepository.UpdateAsync: null for an unknown TransID, and CreatedAt
        // is carried over before the values are copied.
        var stored = await context.TransactionDefinitions.FindAsync(definition.TransID);
        if (stored is null) return null;
        definition.CreatedAt = stored.CreatedAt; // an update keeps the creation time
        context.Entry(stored).CurrentValues.SetValues(definition);
        await context.SaveChangesAsync();
        return stored;
    }
}
