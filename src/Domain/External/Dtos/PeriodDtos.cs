/*
 * Input for a new reconcile period: every ReconcilePeriod field except PeriodId, CreatedAt and
 * PeriodClosed.
 */
namespace Domain.External.Dtos.Periods;

public class CreateReconcilePeriodDto
{
    public string? PeriodName { get; set; }
    public long AccountId { get; set; }
    public DateTime StartDate { get; set; }
    public DateTime EndDate { get; set; }
    public decimal OpeningBalance { get; set; }
    public decimal ClosingBalance { get; set; }
    public string? CreatedBy { get; set; }
    public bool IsActive { get; set; }
}
