/*
 * Registers the web layer's services: API explorer, Swagger generation, URL-segment API
 * versioning, an authorization policy, the global exception handler and problem details. Program
 * calls it between the application and infrastructure registrations.
 */
using Asp.Versioning.Conventions;
using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.Options;
using Serilog;
using Web.Api.Infrastructure;
using Web.Api.OpenApi;

namespace Web.Api;

public static class DependencyInjection
{
    public static IServiceCollection AddPresentation(this IServiceCollection services)
    {
        services.AddEndpointsApiExplorer();
        services.AddSwaggerGen(options => options.CustomSchemaIds(type => type.FullName?.Replace('+', '.')));
        services.AddApiVersioning(options =>
        {
            options.DefaultApiVersion = new Asp.Versioning.ApiVersion(Endpoints.ApiVersions.V1);
            // The version is read from the {version:apiVersion} segment that every route template
            // here contains.
            options.ApiVersionReader = new Asp.Versioning.UrlSegmentApiVersionReader();
        }).AddApiExplorer(options =>
        {
            // The format "'v'V" yields group names such as "v1". These match the document name
            // Program uses for the Swagger UI endpoint.
            options.GroupNameFormat = "'v'V";
            options.SubstituteApiVersionInUrl = true;
        });
        services.ConfigureOptions<ConfigureSwaggerOptions>();
        // The policy is named after the UserAuth tag and only requires an authenticated user.
        services.AddAuthorization(options => options.AddPolicy(Endpoints.Tags.UserAuth, policy => policy.RequireAuthenticatedUser()));
        services.AddExceptionHandler<GlobalExceptionHandler>();
        services.AddProblemDetails();
        return services;
    }
}
