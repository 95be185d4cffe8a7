/*
 * Reads the bank, bank type and element category lookup rows. Each method returns a read-only list
 * of its DTO and takes no filter.
 */
using Domain.External.Dtos.Bank;

namespace Application.Abstractions.EntityRepositories.Bank;

public interface IBankListRepository
{
    Task<IReadOnlyList<BankListDto>> GetBankListsAsync(CancellationToken cancellationToken);
}

public interface IBankTypeListRepository
{
    Task<IReadOnlyList<BankTypeListDto>> GetBankTypeListsAsync(CancellationToken cancellationToken);
}

public interface IElementCategoryRepository
{
    Task<IReadOnlyList<ElementCategoryListDto>> GetElementCategoryAsync(CancellationToken cancellationToken);
}
