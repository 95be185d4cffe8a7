/*
 * Thin IUnitOfWork over ApplicationDbContext. SaveChangesAsync and PersistChangesAsync both call
 * the context's SaveChangesAsync, and the transaction methods go to context.Database.
 */
using Application.Abstractions.Data;

namespace Infrastructure.Data;

internal sealed class UnitOfWork(ApplicationDbContext context) : IUnitOfWork
{
    public Task<int> SaveChangesAsync(CancellationToken cancellationToken = default) =>
        context.SaveChangesAsync(cancellationToken);

    public Task<int> PersistChangesAsync(CancellationToken cancellationToken = default) =>
        context.SaveChangesAsync(cancellationToken);

    /// <summary>
    /// The returned transaction handle is not kept. Commit and rollback reach it through the same
    /// context, so they must use this context instance.
    /// </summary>
    public Task BeginTransactionAsync(CancellationToken cancellationToken = default) =>
        context.Database.BeginTransactionAsync(cancellationToken);

    /// <summary>
    /// EF throws here when no transaction was begun on this context.
    /// </summary>
    public Task CommitTransactionsAsync(CancellationToken cancellationToken = default) =>
        context.Database.CommitTransactionAsync(cancellationToken);

    public Task RollbackTransactionAsync(CancellationToken cancellationToken = default) =>
        context.Database.RollbackTransactionAsync(cancellationToken);
}

/// <summary>
/// Empty: nothing calls a member of IContextSeed.
/// </summary>
internal sealed class ContextSeed : IContextSeed;
