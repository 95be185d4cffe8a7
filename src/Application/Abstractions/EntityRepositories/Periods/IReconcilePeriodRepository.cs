using Domain.Application.Entities.Reconciliation;

namespace Application.Abstractions.EntityRepositories.Periods;

public interface IReconcilePeriodRepository
{
    Task<ReconcilePeriod> CreateAsync(ReconcilePeriod period);

    Task<List<ReconcilePeriod>> GetAllAsync();

    Task<ReconcilePeriod?> GetByIdAsync(long periodId);

    Task<bool> DisableAsync(long periodId);

    /// <summary>
    /// False when no period has the id or it is closed already; else it is closed.
    /// </summary>
    Task<bool> PeriodCloseAsync(long periodId);
}
