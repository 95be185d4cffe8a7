/*
 * Maps a versioned GET endpoint that looks up one bank account by id through MediatR. It answers
 * 404 when the handler returns null and 200 with the account otherwise.
 */
using Application.Handlers.Queries.BankAccounts;
using Asp.Versioning;
using MediatR;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Routing;
using Web.Api.Endpoints;

namespace ReconciliationProApi.Endpoints.BankAccount;
internal sealed class GetById : IEndpoint
{
    public void MapEndpoint(IEndpointRouteBuilder app)
    {
        var versionSet = app.NewApiVersionSet().HasApiVersion(
            new ApiVersion(ApiVersions.V1)).Build();

        // Because of the :long constraint, a non-numeric segment such as
        // /Get-Bank-Account-By-Id/abc does not match this route at all, so the handler only
        // receives a parsed 64-bit id.
        app.MapGet("api/v{version:apiVersion}/BankAccount/Get-Bank-Account-By-Id/{accountId:long}",
                async (long accountId, ISender sender, CancellationToken cancellationToken) =>
                {
                    var result = await sender.Send(new GetBankAccountByIdQuery(accountId), cancellationToken);
                    if (result == null)
                    {
                        return Results.NotFound();
                    }

                    return Results.Ok(result);

                }).WithName("GetBankAccountById")
            .WithTags("BankAccount")
            .Produces(StatusCodes.Status200OK)
            .ProducesProblem(StatusCodes.Status400BadRequest)
            .ProducesProblem(StatusCodes.Status500InternalServerError)
            .WithApiVersionSet(versionSet)
            .MapToApiVersion(ApiVersions.V1);
    }
}
