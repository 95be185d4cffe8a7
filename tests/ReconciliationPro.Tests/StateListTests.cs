using System.Net;
using System.Net.Http.Json;
using System.Text.Json;

namespace ReconciliationPro.Tests;

[Collection(nameof(ApiCollection))]
public sealed class StateListTests(ApiFactory factory)
{
    [Fact]
    public async Task State_list_answers_the_registration_service_states_or_404_when_it_has_none()
    {
        var client = factory.CreateClient();

        File.WriteAllText(factory.StatesFile, """[{ "code": "LA", "name": "Lagos" }, { "code": "KN", "name": "Kano" }]""");
        var states = await client.GetFromJsonAsync<JsonElement>("api/v1/Utilities/get-state-list");
        Assert.Equal(["Lagos", "Kano"], states.EnumerateArray().Select(s => s.GetProperty("name").GetString()));

        File.WriteAllText(factory.StatesFile, "[]");
        Assert.Equal(HttpStatusCode.NotFound, (await client.GetAsync("api/v1/Utilities/get-state-list")).StatusCode);
    }
}
