using Domain.Application.Entities.Reconciliation;

namespace Application.Abstractions.EntityRepositories.Transaction;

public interface ITransactionDefinitionRepository
{
    Task<TransactionDefinition> CreateAsync(TransactionDefinition definition);

    Task<List<TransactionDefinition>> GetAllAsync();

    Task<TransactionDefinition?> GetByIdAsync(int id);

    /// <summary>
    /// Null when no definition has the id; else the stored row takes the given values and is returned.
    /// </summary>
    Task<TransactionDefinition?> UpdateAsync(TransactionDefinition definition);
}
