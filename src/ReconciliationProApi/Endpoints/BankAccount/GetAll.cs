/*
 * Maps a versioned GET endpoint that sends a parameterless GetAllBankAccountsQuery through MediatR
 * and returns the handler's result as a 200 response.
 */
using Application.Handlers.Queries.BankAccounts;
using Asp.Versioning;
using MediatR;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Routing;
using Web.Api.Endpoints;

namespace ReconciliationProApi.Endpoints.BankAccount;
internal sealed class GetAll : IEndpoint
{
    public void MapEndpoint(IEndpointRouteBuilder app)
    {
        // The version set declares only version 1, and MapToApiVersion below binds the route to
        // it, so the {version:apiVersion} segment must resolve to 1 for this handler to run.
        var versionSet = app.NewApiVersionSet().HasApiVersion(
            new ApiVersion(ApiVersions.V1)).Build();

        app.MapGet("api/v{version:apiVersion}/BankAccount/Get-All-Bank-Account",
                async (ISender sender,CancellationToken cancellationToken)=>
                {
                    var result = await sender.Send(new GetAllBankAccountsQuery(), cancellationToken);

                    return Results.Ok(result);
                }).WithName("GetAllBankAccounts")
            .WithTags("BankAccount")
            .Produces(StatusCodes.Status200OK)
            .ProducesProblem(StatusCodes.Status400BadRequest)
            .ProducesProblem(StatusCodes.Status500InternalServerError)
            .WithApiVersionSet(versionSet)
            .MapToApiVersion(ApiVersions.V1);
    }
}
