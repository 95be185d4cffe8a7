// ReSharper disable once CheckNamespace
namespace Web.Api.Endpoints;
/// <summary>
/// Each endpoint class registers its own route through this method.
/// </summary>
public interface IEndpoint
{
    void MapEndpoint(IEndpointRouteBuilder app);
}
internal static class ApiVersions
{
    public const int V1 = 1;

}
