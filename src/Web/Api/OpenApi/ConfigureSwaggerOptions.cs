using Asp.Versioning.ApiExplorer;
using Microsoft.Extensions.Options;
using Microsoft.OpenApi.Models;
using Swashbuckle.AspNetCore.SwaggerGen;

namespace Web.Api.OpenApi;

/// <summary>
/// Configures the Swagger generation options.
/// </summary>
/// <remarks>This allows API versioning to define a Swagger document per API version after the
/// <see cref="IApiVersionDescriptionProvider"/> service has been resolved from the service container.</remarks>
internal sealed class ConfigureSwaggerOptions : IConfigureNamedOptions<SwaggerGenOptions>
{
    private readonly IApiVersionDescriptionProvider _provider;

    /// <summary>
    /// Initializes a new instance of the <see cref="ConfigureSwaggerOptions"/> class.
    /// </summary>
    /// <param name="provider">The <see cref="IApiVersionDescriptionProvider">provider</see> used to generate Swagger documents.</param>
    public ConfigureSwaggerOptions(IApiVersionDescriptionProvider provider)
{
    _provider = provider;
}
public void Configure(SwaggerGenOptions options)
{
    // Each discovered API version gets its own document, keyed by group name. If there are no
    // versions, no documents are added.
    foreach (var apiVersionDescription in _provider.ApiVersionDescriptions)
    {
        options.SwaggerDoc(
            apiVersionDescription.GroupName,
            CreateVersionInfo(apiVersionDescription));
    }
}

/// <summary>
/// The name is ignored, so every named SwaggerGenOptions instance gets the same per-version
/// documents.
/// </summary>
public void Configure(string name, SwaggerGenOptions options) => Configure(options);

private static OpenApiInfo CreateVersionInfo(ApiVersionDescription apiVersionDescription)
{
    var info = new OpenApiInfo()
    {
        Title = $"Api v{apiVersionDescription.ApiVersion}",
        Version = apiVersionDescription.ApiVersion.ToString()
    };

    if (apiVersionDescription.IsDeprecated)
    {
        // Description starts as null, so the result is this text with its leading space.
        info.Description += " This API version has been deprecated.";
    }

    return info;
}
}
