/*
 * Maps a versioned GET endpoint that sends a parameterless GetBankStatementsQuery through MediatR
 * and returns the handler's result as a 200 response.
 */
using Application.Handlers.Queries.BankStatements;
using Asp.Versioning;
using MediatR;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Routing;
using Web.Api.Endpoints;

namespace ReconciliationProApi.Endpoints.BankStatements;

internal sealed class GetAllBankStatement : IEndpoint
{
    public void MapEndpoint(IEndpointRouteBuilder app)
    {
        var versionSet = app.NewApiVersionSet().HasApiVersion(
            new ApiVersion(ApiVersions.V1)).Build();

        // The apiVersion constraint captures the version segment, and MapToApiVersion below
        // accepts only version 1, so a request for another version never reaches this handler.
        app.MapGet("/api/v{version:apiVersion}/BankStatement/Get-All-Bank-Statements",
                async (ISender sender, CancellationToken cancellationToken) =>
                {
                    // The request's cancellation token is passed to the handler, so an aborted
                    // request can cancel its work.
                    var result = await sender.Send(new GetBankStatementsQuery(), cancellationToken);

                    return Results.Ok(result);
                })
            .WithName("GetAllBankStatements")
            .WithTags("BankStatements")
            .Produces(StatusCodes.Status200OK)
            .ProducesProblem(StatusCodes.Status400BadRequest)
            .ProducesProblem(StatusCodes.Status500InternalServerError)
            .WithApiVersionSet(versionSet)
            .MapToApiVersion(ApiVersions.V1);
    }
}
