/*
 * Maps a versioned POST endpoint that sends a DisableBankStatementCommand for the id in the path
 * through MediatR. It turns the handler's boolean outcome into an HTTP response.
 */
using Application.Handlers.Queries.BankStatements;
using Asp.Versioning;
using MediatR;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Routing;
using Web.Api.Endpoints;

namespace ReconciliationProApi.Endpoints.BankStatements;
internal sealed class DisableBankStatement : IEndpoint
{
    public void MapEndpoint(IEndpointRouteBuilder app)
    {
        var versionSet = app.NewApiVersionSet().HasApiVersion(
            new ApiVersion(ApiVersions.V1)).Build();

        app.MapPost("api/v{version:apiVersion}/BankStatement/Disable/{id:long}",
                async (long id, ISender sender, CancellationToken cancellationToken) =>
                {
                    var result = await sender.Send(new DisableBankStatementCommand(id), cancellationToken);

                    // A false result becomes a 404 with no body, while true yields 200 with a
                    // fixed confirmation string instead of the handler's value. For example,
                    // posting to /Disable/42 when the handler returns false gives 404.
                    if (!result)
                    {
                        return Results.NotFound();
                    }

                    return Results.Ok("Bank Statement disabled successfully");

                }).WithName("DisableBankStatement")
            .WithTags("BankStatements")
            .Produces(StatusCodes.Status200OK)
            .ProducesProblem(StatusCodes.Status400BadRequest)
            .ProducesProblem(StatusCodes.Status500InternalServerError)
            .WithApiVersionSet(versionSet)
            .MapToApiVersion(ApiVersions.V1);
    }
}
