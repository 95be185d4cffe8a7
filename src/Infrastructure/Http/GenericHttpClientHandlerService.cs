/*
 * Performs GET calls against the registration service and reads the JSON replies.
 */
using System.Net.Http.Headers;
using System.Net.Http.Json;
using SharedKernel.Helpers.GenericHttpClientService;

namespace Infrastructure.Http;

/// <summary>
/// A typed HttpClient whose base address is the setting RegistrationService:BaseUrl.
/// </summary>
internal sealed class GenericHttpClientHandlerService(HttpClient httpClient) : IGenericHttpClientHandlerService
{
    public async Task<T?> GetAsync<T>(string url, string token)
    {
        using var request = new HttpRequestMessage(HttpMethod.Get, url);
        // An empty or null token sends the request without an Authorization header.
        if (!string.IsNullOrEmpty(token))
        {
            request.Headers.Authorization = new AuthenticationHeaderValue("Bearer", token);
        }

        using var response = await httpClient.SendAsync(request);
        // A non-2xx status throws HttpRequestException before the body is read.
        response.EnsureSuccessStatusCode();
        return await response.Content.ReadFromJsonAsync<T>();
    }
}
