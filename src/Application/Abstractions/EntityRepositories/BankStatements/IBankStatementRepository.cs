using Domain.Application.Entities.Banking;

namespace Application.Abstractions.EntityRepositories.BankStatements;

public interface IBankStatementRepository
{
    /// <summary>
    /// Saves the statement and sets its generated BSId on the instance passed in.
    /// </summary>
    Task CreateAsync(BankStatement bankStatement);

    Task<List<BankStatement>> GetAllAsync();

    Task<BankStatement?> GetByIdAsync(long id);

    Task UpdateAsync(BankStatement bankStatement);

    /// <summary>
    /// False when no statement has the id.
    /// </summary>
    Task<bool> DeleteAsync(long id);

    /// <summary>
    /// False when no statement has the id; else IsActive becomes false.
    /// </summary>
    Task<bool> DisableAsync(long id);
}
