/*
 * Bank account input shapes. The create form holds every BankAccount field except AccountId and
 * CreatedAt, and the update form adds AccountId to name the row to change.
 */
namespace Domain.External.Dtos.BankAccount;

public class CreateBankAccountDto
{
    public string? AccountNumber { get; set; }
    public string? AccountHolderName { get; set; }
    public string? MerchantCode { get; set; }
    public int CurrencyID { get; set; }
    public string? Code { get; set; }
    public string? BankCode { get; set; }
    public string? CreatedBy { get; set; }
    public bool IsActive { get; set; }
}

public class UpdateBankAccountDto : CreateBankAccountDto
{
    public long AccountId { get; set; }
}
