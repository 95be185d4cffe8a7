/*
 * A reconciliation period of an account, keyed by PeriodId. DisableAsync clears IsActive, and
 * PeriodCloseAsync sets PeriodClosed but refuses a period that is already closed.
 */
namespace Domain.Application.Entities.Reconciliation;

public class ReconcilePeriod
{
    public long PeriodId { get; set; }
    public string? PeriodName { get; set; }
    public long AccountId { get; set; }
    public DateTime StartDate { get; set; }
    public DateTime EndDate { get; set; }
    public decimal OpeningBalance { get; set; }
    public decimal ClosingBalance { get; set; }
    public string? CreatedBy { get; set; }
    public DateTime CreatedAt { get; set; }
    public bool IsActive { get; set; }
    public bool PeriodClosed { get; set; }
}
