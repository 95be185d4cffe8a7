/*
 * Transaction definition shapes that build on each other. Create holds the editable fields, Update
 * adds TransID, and TransactionDefinitionDto adds CreatedAt, so it carries every
 * TransactionDefinition field. TranactionTypeDto is a lookup row keyed by TypeCode.
 */
namespace Domain.External.Dtos.Transaction;

public class CreateTransactionDefinitionDto
{
    public string? Description { get; set; }
    public string? TypeCode { get; set; }
    public long ElementCategoryID { get; set; }
    public string? CreatedBy { get; set; }
    public bool IsActive { get; set; }
}

public class UpdateTransactionDefinitionDto : CreateTransactionDefinitionDto
{
    public long TransID { get; set; }
}

public class TransactionDefinitionDto : UpdateTransactionDefinitionDto
{
    public DateTime CreatedAt { get; set; }
}

/// <summary>
/// A row of the transaction type lookup table.
/// </summary>
public class TranactionTypeDto
{
    public string TypeCode { get; set; } = string.Empty;
    public string? TypeName { get; set; }
}
