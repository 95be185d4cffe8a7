using Application.Handlers.Commands.BankAccount;
using Asp.Versioning;
using Domain.Models;
using MediatR;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Routing;
using Web.Api.Endpoints;

namespace ReconciliationProApi.Endpoints.BankAccount;

/// <summary>
/// Creates a bank account from a body-bound command and wraps the new id in the shared success
/// envelope.
/// </summary>
internal sealed class Create : IEndpoint
{
    public void MapEndpoint(IEndpointRouteBuilder app)
    {
        var versionSet = app.NewApiVersionSet().HasApiVersion(
            new ApiVersion(1)).Build();

        app.MapPost("api/v{version:apiVersion}/BankAccount/Create-Bank-Account",
                async (CreateBankAccountCommand command, ISender sender, CancellationToken cancellationToken) =>
                {
                    // The value the create command returns is passed to ApiResults.Success as the
                    // response payload, with a fixed message.
                    var userId = await sender.Send(command, cancellationToken);
                    return Results.Ok(ApiResults.Success(userId, "Bank Account created successfully"));
                }).WithName("CreateBankAccount")
            .WithTags("BankAccount")
            .Produces(200)
            .ProducesProblem(400)
            .ProducesProblem(500)
            .WithApiVersionSet(versionSet)
            .MapToApiVersion(1);
    }
}
