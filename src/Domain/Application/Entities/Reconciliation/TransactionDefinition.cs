/*
 * Transaction definition entity keyed by TransID. Its repository updates the stored row in place
 * and returns null for an unknown id.
 */
namespace Domain.Application.Entities.Reconciliation;

public class TransactionDefinition
{
    public long TransID { get; set; }
    public string? Description { get; set; }
    public string? TypeCode { get; set; }
    public long ElementCategoryID { get; set; }
    public string? CreatedBy { get; set; }
    public DateTime CreatedAt { get; set; }
    public bool IsActive { get; set; }
}
