/*
 * Uses reflection to find concrete IEndpoint types in an assembly and registers them as transient
 * services. MapEndpoints later resolves them all so each one can add its routes. AddEndpoints must
 * run during service setup, before MapEndpoints runs on the built application.
 */
using System.Reflection;
using Microsoft.Extensions.DependencyInjection.Extensions;

// ReSharper disable once CheckNamespace
namespace Web.Api.Endpoints;

public static class EndPointExtensions
{
    public static IServiceCollection AddEndpoints(this IServiceCollection services, Assembly assembly)
    {
        // TryAddEnumerable skips an implementation type already registered for IEndpoint, so
        // scanning the same assembly twice does not map routes twice.
        services.TryAddEnumerable(assembly.DefinedTypes
            .Where(type => type is { IsAbstract: false, IsInterface: false } && type.IsAssignableTo(typeof(IEndpoint)))
            .Select(type => ServiceDescriptor.Transient(typeof(IEndpoint), type)));
        return services;
    }

    public static WebApplication MapEndpoints(this WebApplication app)
    {
        foreach (var endpoint in app.Services.GetRequiredService<IEnumerable<IEndpoint>>())
        {
            endpoint.MapEndpoint(app);
        }

        return app;
    }
}

public interface IEndpoint
{
    void MapEndpoint(IEndpointRouteBuilder app);
}
internal static class ApiVersions
{
    public const int V1 = 1;

}
