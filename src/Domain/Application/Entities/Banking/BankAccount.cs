/*
 * Bank account entity, keyed by AccountId in ApplicationDbContext. Its repository creates, lists
 * and fetches accounts, and updates the stored row in place.
 */
namespace Domain.Application.Entities.Banking;

public class BankAccount
{
    public long AccountId { get; set; }
    public string? AccountNumber { get; set; }
    public string? AccountHolderName { get; set; }
    public string? MerchantCode { get; set; }
    public int CurrencyID { get; set; }
    public string? Code { get; set; }
    public string? BankCode { get; set; }
    public string? CreatedBy { get; set; }
    public DateTime CreatedAt { get; set; }
    public bool IsActive { get; set; }
}
