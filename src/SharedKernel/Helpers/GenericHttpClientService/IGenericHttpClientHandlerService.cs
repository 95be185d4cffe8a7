namespace SharedKernel.Helpers.GenericHttpClientService;

public interface IGenericHttpClientHandlerService
{
    /// <summary>
    /// Sends a GET (with the bearer token when one is given) and reads the JSON body as T.
    /// </summary>
    Task<T?> GetAsync<T>(string url, string token);
}
