/*
 * Maps a versioned DELETE endpoint that sends a DeleteBankStatementCommand for the id in the path
 * through MediatR and returns the handler's result unchanged in a 200 response.
 */
using Application.Handlers.Queries.BankStatements;
using Asp.Versioning;
using MediatR;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Routing;
using Web.Api.Endpoints;

namespace ReconciliationProApi.Endpoints.BankStatements;

internal sealed class DeleteBankStatement : IEndpoint
{
    public void MapEndpoint(IEndpointRouteBuilder app)
    {
        var versionSet = app.NewApiVersionSet().HasApiVersion(
            new ApiVersion(ApiVersions.V1)).Build();

        app.MapDelete("/api/v{version:apiVersion}/BankStatement/Delete-Bank-Statement/{id:long}",
                async (long id, ISender sender, CancellationToken cancellationToken) =>
                {
                    var result = await sender.Send(new DeleteBankStatementCommand(id), cancellationToken);

                    // Unlike the disable endpoint, the result is not checked here, so the response
                    // is 200 whenever the handler completes without throwing, and the body carries
                    // the handler's value.
                    return Results.Ok(result);

                }).WithName("DeleteBankStatement")
            .WithTags("BankStatements")
            .Produces(StatusCodes.Status200OK)
            .ProducesProblem(StatusCodes.Status400BadRequest)
            .ProducesProblem(StatusCodes.Status500InternalServerError)
            .WithApiVersionSet(versionSet)
            .MapToApiVersion(ApiVersions.V1);
    }
}
