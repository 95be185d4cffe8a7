/*
 * One bank statement line, keyed by BSId in ApplicationDbContext. PeriodId holds the id of a
 * reconcile period, and DisableAsync clears IsActive rather than removing the row.
 */
namespace Domain.Application.Entities.Banking;

public class BankStatement
{
    public long BSId { get; set; }
    public long PeriodId { get; set; }
    public DateTime Date { get; set; }
    public decimal Debit { get; set; }
    public decimal Credit { get; set; }
    public decimal Balance { get; set; }
    public string? RevenueCode { get; set; }
    public string? PayerName { get; set; }
    public string? TellerNo { get; set; }
    public string? CreatedBy { get; set; }
    public DateTime CreatedAt { get; set; }
    public bool IsActive { get; set; }
}
