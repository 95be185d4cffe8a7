/*
 * Exposes a versioned POST route that binds an update-bank-account command straight from the JSON
 * body and sends it through MediatR. No authorization is attached, unlike the UserAuth routes.
 */
using Application.Handlers.Queries.BankAccounts;
using MediatR;
using Microsoft.AspNetCore.Mvc;
using Web.Api.Endpoints;
using Web.Api.Infrastructure;

namespace ReconciliationProApi.Endpoints.BankAccount;

internal sealed class Update : IEndpoint
{
    public void MapEndpoint(IEndpointRouteBuilder app)
    {
        app.MapPost("api/v{version:apiVersion}/BankAccount/Update-BankAccount", async (
            UpdateBankAccountCommand command,
            ISender sender, CancellationToken cancellationToken) =>
        {
            var response = await sender.Send(command, cancellationToken);
            // Whatever Send returns is written as a 200 body without inspecting it. An exception
            // thrown by the handler goes to the exception handler that Program enables.
            return Microsoft.AspNetCore.Http.Results.Ok(response);
        })
        .WithName("UpdateBankAccount")
        .WithTags("BankAccount")
        .Produces(StatusCodes.Status200OK)
        .ProducesProblem(StatusCodes.Status400BadRequest)
        .ProducesProblem(StatusCodes.Status500InternalServerError)
        .WithApiVersionSet(app.NewApiVersionSet().HasApiVersion(new Asp.Versioning.ApiVersion(ApiVersions.V1)).Build())
        .MapToApiVersion(ApiVersions.V1);
    }
}
