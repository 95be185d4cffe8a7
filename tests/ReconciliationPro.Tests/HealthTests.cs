using System.Net.Http.Json;
using System.Text.Json;

namespace ReconciliationPro.Tests;

[Collection(nameof(ApiCollection))]
public sealed class HealthTests(ApiFactory factory)
{
    [Fact]
    public async Task Health_is_healthy_and_swagger_lists_the_routes()
    {
        var client = factory.CreateClient();

        var health = await client.GetFromJsonAsync<JsonElement>("/health");
        Assert.Equal("Healthy", health.GetProperty("status").GetString());

        var swagger = await client.GetFromJsonAsync<JsonElement>("/swagger/v1/swagger.json");
        var paths = swagger.GetProperty("paths");
        Assert.True(paths.TryGetProperty("/api/v1/users/login", out _));
        Assert.True(paths.TryGetProperty("/api/v1/BankStatement/Create-Bank Statement", out _));
        Assert.True(paths.TryGetProperty("/api/v1/ReconcilePeriod/Get-All-Reconcile-Period", out _));
    }
}
