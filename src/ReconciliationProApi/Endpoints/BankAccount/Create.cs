/*
 * Exposes a POST endpoint that takes a bank account creation command from the JSON request body
 * and sends it through MediatR. It answers 200 with the new account id wrapped by
 * ApiResults.Success, together with a fixed message. The route is bound to API version 1 only.
 */
using Application.Handlers.Commands.BankAccount;
using Asp.Versioning;
using Domain.Models;
using MediatR;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Routing;
using Web.Api.Endpoints;

namespace ReconciliationProApi.Endpoints.BankAccount;

internal sealed class Create : IEndpoint
{
    public void MapEndpoint(IEndpointRouteBuilder app)
    {
        var versionSet = app.NewApiVersionSet().HasApiVersion(
            new ApiVersion(ApiVersions.V1)).Build();

        app.MapPost("api/v{version:apiVersion}/BankAccount/Create-Bank-Account",
                async (CreateBankAccountCommand command, ISender sender, CancellationToken cancellationToken) =>
                {
                    // The handler's return value is used as the new account id, and the request's
                    // cancellation token flows into the handler.
                    var accountId = await sender.Send(command, cancellationToken);
                    return Results.Ok(ApiResults.Success(accountId, "Bank Account created successfully"));
                }).WithName("CreateBankAccount")
            .WithTags("BankAccount")
            .Produces(StatusCodes.Status200OK)
            .ProducesProblem(StatusCodes.Status400BadRequest)
            .ProducesProblem(StatusCodes.Status500InternalServerError)
            .WithApiVersionSet(versionSet)
            .MapToApiVersion(ApiVersions.V1);
    }
}
