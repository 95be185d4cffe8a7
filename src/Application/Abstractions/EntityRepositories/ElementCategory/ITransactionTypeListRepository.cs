/*
 * Reads the transaction type lookup rows, each a TranactionTypeDto keyed by TypeCode.
 */
using Domain.External.Dtos.Transaction;

namespace Application.Abstractions.EntityRepositories.ElementCategory;

public interface ITransactionTypeListRepository
{
    Task<IReadOnlyList<TranactionTypeDto>> GetTransactionTypeListAsync(CancellationToken cancellationToken);
}
