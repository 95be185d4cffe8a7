// ReSharper disable once CheckNamespace
namespace Web.Api.Endpoints;

/// <summary>
/// These names are used as OpenAPI tags through WithTags. The permission endpoints also pass
/// UserAuth to RequireAuthorization, which makes it an authorization policy name too.
/// </summary>
public static class Tags
{
    public const string Users = nameof(Users);
    public const string Assessment = nameof(Assessment);
    public const string OrganizationPayers = nameof(OrganizationPayers);
    public const string IndividualPayers = nameof(IndividualPayers);
    public const string Admins = nameof(Admins);
    public const string RevenueOfficiers = nameof(RevenueOfficiers);
    public const string BankAccount = nameof(BankAccount);
    public const string ReconcilePeriod = nameof(ReconcilePeriod);
    public const string Utilities = nameof(Utilities);
    public const string Dashboard = nameof(Dashboard);
    public const string Employer = nameof(Employer);
    public const string AnnualReturns = nameof(AnnualReturns);
    /// <summary>
    /// Unlike the other constants, this value is not the member's own name. BankStatement yields
    /// "BankStatements", so anything that groups or filters by tag sees the plural form.
    /// </summary>
    public const string BankStatement = "BankStatements";
    public const string Returns = nameof(Returns);
    public const string Transaction = nameof(Transaction);
    public const string Admin = nameof(Admin);
    public const string AdminReturns = nameof(AdminReturns);
    public const string UserAuth = nameof(UserAuth);
    public const string UserRole = nameof(UserRole);
}
