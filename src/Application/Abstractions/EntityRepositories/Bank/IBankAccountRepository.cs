using Domain.Application.Entities.Banking;

namespace Application.Abstractions.EntityRepositories.Bank;

public interface IBankAccountRepository
{
    Task<BankAccount> CreateAsync(BankAccount bankAccount);

    Task<List<BankAccount>> GetAllAsync();

    Task<BankAccount?> GetByIdAsync(long accountId);

    /// <summary>
    /// Null when no account has the id; else the stored row takes the given values and is returned.
    /// </summary>
    Task<BankAccount?> UpdateAsync(BankAccount bankAccount);
}
