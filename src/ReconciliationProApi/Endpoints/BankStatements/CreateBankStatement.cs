/*
 * Maps a versioned POST route that binds a CreateBankStatementCommand from the JSON body, sends it
 * through MediatR's ISender and returns the handler's result in a 200 response.
 */
using Application.Handlers.Commands.BankStatements;
using MediatR;
using Microsoft.AspNetCore.Routing;
using Web.Api.Endpoints;
using Asp.Versioning;
using Asp.Versioning.Conventions;

namespace ReconciliationProApi.Endpoints.BankStatements;

internal sealed class CreateBankStatement : IEndpoint
{

    public void MapEndpoint(IEndpointRouteBuilder app)
    {
        // The command comes from the request body, and the cancellation token is the request's
        // abort token, so the handler can stop if the client disconnects.
        app.MapPost("/api/v{version:apiVersion}/BankStatement/Create-Bank Statement", async (CreateBankStatementCommand command, ISender sender, CancellationToken cancellationToken) =>
        {
            var result = await sender.Send(command, cancellationToken);

            return Results.Ok(result);
        })
            .WithName("CreateBankStatement")
            .WithTags("BankStatements")
            .Produces<long>()
            .ProducesProblem(StatusCodes.Status400BadRequest)
            .ProducesProblem(StatusCodes.Status500InternalServerError)
            .WithApiVersionSet(app.NewApiVersionSet().HasApiVersion(ApiVersions.V1).Build())
            .MapToApiVersion(ApiVersions.V1);
    }
}
