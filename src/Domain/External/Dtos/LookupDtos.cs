namespace Domain.External.Dtos.Bank
{
    /// <summary>
    /// A row of the bank lookup table.
    /// </summary>
    public class BankListDto
    {
        public string BankCode { get; set; } = string.Empty;
        public string? BankName { get; set; }
    }

    /// <summary>
    /// A row of the bank type lookup table.
    /// </summary>
    public class BankTypeListDto
    {
        public int BankTypeId { get; set; }
        public string? BankTypeName { get; set; }
    }

    /// <summary>
    /// A row of the transaction element category lookup table.
    /// </summary>
    public class ElementCategoryListDto
    {
        public long ElementCategoryID { get; set; }
        public string? ElementCategoryName { get; set; }
    }
}

namespace Domain.External.Dtos.Currency
{
    /// <summary>
    /// A row of the currency lookup table.
    /// </summary>
    public class CurrencyDto
    {
        public int CurrencyID { get; set; }
        public string? CurrencyName { get; set; }
    }
}

namespace Domain.External.Dtos.States
{
    /// <summary>
    /// A state as the registration service lists it.
    /// </summary>
    public class StateDto
    {
        public string Code { get; set; } = string.Empty;
        public string? Name { get; set; }
    }
}
