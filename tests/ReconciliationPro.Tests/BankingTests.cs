using System.Net;
using System.Net.Http.Json;
using System.Text.Json;
using Domain.External.Dtos.Bank;
using Domain.External.Dtos.Currency;
using Domain.External.Dtos.Transaction;

namespace ReconciliationPro.Tests;

/// <summary>
/// Shares ApiFactory, so rows from other tests may exist; assertions look for this test's own ids.
/// </summary>
[Collection(nameof(ApiCollection))]
public sealed class BankingTests(ApiFactory factory)
{
    /// <summary>
    /// No token is set; these routes are called anonymously.
    /// </summary>
    private readonly HttpClient _client = factory.CreateClient();

    /// <summary>
    /// The routes wrap this in a "request" property; accountId 0 on create, the real id on update.
    /// </summary>
    private static object Account(long accountId, string holder) => new
    {
        accountId, accountNumber = "0123456789", accountHolderName = holder, merchantCode = "M1",
        currencyID = 1, code = "C1", bankCode = "058", createdBy = "tester", isActive = true
    };

    [Fact]
    public async Task Bank_account_is_created_read_updated_and_listed()
    {
        // Create answers the new id under "data".
        var created = await (await _client.PostAsJsonAsync("api/v1/BankAccount/Create-Bank-Account",
            new { request = Account(0, "Treasury") })).Content.ReadFromJsonAsync<JsonElement>();
        var id = created.GetProperty("data").GetInt64();

        var read = await _client.GetFromJsonAsync<JsonElement>($"api/v1/BankAccount/Get-Bank-Account-By-Id/{id}");
        Assert.Equal("Treasury", read.GetProperty("accountHolderName").GetString());

        // Update answers a bare boolean rather than a wrapped result.
        var updated = await _client.PostAsJsonAsync("api/v1/BankAccount/Update-BankAccount", new { request = Account(id, "Payroll") });
        Assert.True(await updated.Content.ReadFromJsonAsync<bool>());
        var reread = await _client.GetFromJsonAsync<JsonElement>($"api/v1/BankAccount/Get-Bank-Account-By-Id/{id}");
        // The update body has no createdAt, yet the stored value must stay as first written.
        Assert.Equal(read.GetProperty("createdAt").GetString(), reread.GetProperty("createdAt").GetString());

        var all = await _client.GetFromJsonAsync<JsonElement>("api/v1/BankAccount/Get-All-Bank-Account");
        Assert.Contains(all.EnumerateArray(), a => a.GetProperty("accountId").GetInt64() == id
            && a.GetProperty("accountHolderName").GetString() == "Payroll");

        // For an unknown id, read answers 404 but update answers false in the body.
        Assert.Equal(HttpStatusCode.NotFound, (await _client.GetAsync("api/v1/BankAccount/Get-Bank-Account-By-Id/999999")).StatusCode);
        var unknown = await _client.PostAsJsonAsync("api/v1/BankAccount/Update-BankAccount", new { request = Account(999999, "None") });
        Assert.False(await unknown.Content.ReadFromJsonAsync<bool>());
    }

    private static object Statement(long bsId, string payer) => new
    {
        bsId, periodId = 1, date = "2026-01-15T00:00:00", debit = 10.5m, credit = 0m, balance = 89.5m,
        revenueCode = "R1", payerName = payer, tellerNo = "T1", createdBy = "tester", isActive = true
    };

    [Fact]
    public async Task Bank_statement_is_created_read_updated_disabled_and_deleted()
    {
        // The route has a space, sent as %20; create wraps the body in "bankStatement" and answers
        // a bare id.
        var created = await _client.PostAsJsonAsync("api/v1/BankStatement/Create-Bank Statement", new { bankStatement = Statement(0, "Ada") });
        var id = await created.Content.ReadFromJsonAsync<long>();
        Assert.True(id > 0);

        var read = await _client.GetFromJsonAsync<JsonElement>($"api/v1/BankStatement/Get-Bank-Statement-By-Id/{id}");
        Assert.Equal("Ada", read.GetProperty("payerName").GetString());

        // Update wraps the same fields in "request", not "bankStatement".
        var updated = await _client.PostAsJsonAsync("api/v1/BankStatement/Update-Bank Statement", new { request = Statement(id, "Bola") });
        Assert.True(await updated.Content.ReadFromJsonAsync<bool>());
        var all = await _client.GetFromJsonAsync<JsonElement>("api/v1/BankStatement/Get-All-Bank-Statements");
        Assert.Contains(all.EnumerateArray(), s => s.GetProperty("bsId").GetInt64() == id && s.GetProperty("payerName").GetString() == "Bola");

        // Disable keeps the row: it still reads back, with isActive false.
        Assert.Equal(HttpStatusCode.OK, (await _client.PostAsync($"api/v1/BankStatement/Disable/{id}", null)).StatusCode);
        read = await _client.GetFromJsonAsync<JsonElement>($"api/v1/BankStatement/Get-Bank-Statement-By-Id/{id}");
        Assert.False(read.GetProperty("isActive").GetBoolean());

        // The first delete answers true, a second false; disabling a deleted statement gives 404.
        Assert.True(await (await _client.DeleteAsync($"api/v1/BankStatement/Delete-Bank-Statement/{id}")).Content.ReadFromJsonAsync<bool>());
        Assert.False(await (await _client.DeleteAsync($"api/v1/BankStatement/Delete-Bank-Statement/{id}")).Content.ReadFromJsonAsync<bool>());
        Assert.Equal(HttpStatusCode.NotFound, (await _client.PostAsync($"api/v1/BankStatement/Disable/{id}", null)).StatusCode);
    }

    [Fact]
    public async Task Reconcile_period_starts_open_closes_once_and_is_disabled()
    {
        var created = await _client.PostAsJsonAsync("api/v1/ReconcilePeriod/Create-Reconcile-Period", new
        {
            periodName = "January", accountId = 1, startDate = "2026-01-01T00:00:00", endDate = "2026-01-31T00:00:00",
            openingBalance = 100m, closingBalance = 0m, createdBy = "tester", isActive = true
        });
        var id = await created.Content.ReadFromJsonAsync<long>();
        var read = await _client.GetFromJsonAsync<JsonElement>($"api/v1/ReconcilePeriod/Get-Reconcile-Period-By-Id/{id}");
        // A new period starts open; the body sends no periodClosed.
        Assert.False(read.GetProperty("periodClosed").GetBoolean());

        Assert.Equal(HttpStatusCode.OK, (await _client.PostAsync($"api/v1/ReconcilePeriod/reconcile-periods-close/{id}", null)).StatusCode);
        // Closing again gives 404, so a closed period counts as not found for this route.
        Assert.Equal(HttpStatusCode.NotFound, (await _client.PostAsync($"api/v1/ReconcilePeriod/reconcile-periods-close/{id}", null)).StatusCode);

        Assert.True(await (await _client.PostAsync($"api/v1/ReconcilePeriod/Disable/{id}", null)).Content.ReadFromJsonAsync<bool>());
        // Disabled periods still appear in the full list, with isActive false.
        var all = await _client.GetFromJsonAsync<JsonElement>("api/v1/ReconcilePeriod/Get-All-Reconcile-Period");
        Assert.Contains(all.EnumerateArray(), p => p.GetProperty("periodId").GetInt64() == id && !p.GetProperty("isActive").GetBoolean());
        Assert.Equal(HttpStatusCode.NotFound, (await _client.GetAsync("api/v1/ReconcilePeriod/Get-Reconcile-Period-By-Id/999999")).StatusCode);
    }

    [Fact]
    public async Task Transaction_definition_is_created_read_and_updated()
    {
        // Body wraps under "createRequest"; the new id comes back under "data" as a string.
        var created = await (await _client.PostAsJsonAsync("api/v1/Transaction/Create-transaction-definition", new
        {
            createRequest = new { description = "Stamp duty", typeCode = "DR", elementCategoryID = 3, createdBy = "tester", isActive = true }
        })).Content.ReadFromJsonAsync<JsonElement>();
        var id = long.Parse(created.GetProperty("data").GetString()!);

        // The id goes in the query string here, not the path.
        var read = await _client.GetFromJsonAsync<JsonElement>($"api/v1/Transaction/Get-All-Transaction-By-Id?id={id}");
        Assert.Equal("Stamp duty", read.GetProperty("description").GetString());

        var update = new { transID = id, description = "Bank charge", typeCode = "DR", elementCategoryID = 4, createdBy = "tester", isActive = true };
        Assert.Equal(HttpStatusCode.OK, (await _client.PostAsJsonAsync("api/v1/Transaction/Update-Transaction-Definition", new { updaterequest = update })).StatusCode);
        var all = await _client.GetFromJsonAsync<JsonElement>("api/v1/Transaction/Get-All-Transaction-Lists");
        // This list wraps rows under "data", unlike the bank routes; createdAt must survive the
        // update.
        Assert.Contains(all.GetProperty("data").EnumerateArray(), t => t.GetProperty("transID").GetInt64() == id
            && t.GetProperty("description").GetString() == "Bank charge" && t.GetProperty("elementCategoryID").GetInt64() == 4
            && t.GetProperty("createdAt").GetString() == read.GetProperty("createdAt").GetString());

        // A copy with an unknown transID; unlike bank account update, this answers 404.
        var unknown = await _client.PostAsJsonAsync("api/v1/Transaction/Update-Transaction-Definition", new { updaterequest = update with { transID = 999999L } });
        Assert.Equal(HttpStatusCode.NotFound, unknown.StatusCode);
        Assert.Equal(HttpStatusCode.NotFound, (await _client.GetAsync("api/v1/Transaction/Get-All-Transaction-By-Id?id=999999")).StatusCode);
    }

    [Fact]
    public async Task Lookup_routes_return_their_tables_and_the_bank_list_its_first_ten()
    {
        // The checks below read index 0, so each lookup table must hold no rows but these seeded
        // ones.
        factory.Db(db =>
        {
            db.Currencies.Add(new CurrencyDto { CurrencyID = 566, CurrencyName = "Naira" });
            db.ElementCategories.Add(new ElementCategoryListDto { ElementCategoryID = 7, ElementCategoryName = "Charges" });
            db.TransactionTypes.Add(new TranactionTypeDto { TypeCode = "CR", TypeName = "Credit" });
            db.BankTypes.Add(new BankTypeListDto { BankTypeId = 2, BankTypeName = "Commercial" });
            // Twelve banks so the cap shows: items holds 10, totalCount all 12.
            db.Banks.AddRange(Enumerable.Range(1, 12).Select(i => new BankListDto { BankCode = $"B{i:D2}", BankName = $"Bank {i}" }));
            return db.SaveChanges();
        });

        // Every lookup route wraps its result under "data".
        async Task<JsonElement> Data(string route) =>
            (await _client.GetFromJsonAsync<JsonElement>($"api/v1/Utilities/{route}")).GetProperty("data");

        Assert.Equal("Naira", (await Data("get-currency-list"))[0].GetProperty("currencyName").GetString());
        Assert.Equal("Charges", (await Data("Get-Transaction-Element-Categories-List"))[0].GetProperty("elementCategoryName").GetString());
        Assert.Equal("Credit", (await Data("get-Transaction-Type-list"))[0].GetProperty("typeName").GetString());
        Assert.Equal("Commercial", (await Data("get-bank-type-list"))[0].GetProperty("bankTypeName").GetString());

        var banks = await Data("get-bank-list");
        Assert.Equal(10, banks.GetProperty("items").GetArrayLength());
        Assert.Equal(12, banks.GetProperty("totalCount").GetInt32());
    }
}
