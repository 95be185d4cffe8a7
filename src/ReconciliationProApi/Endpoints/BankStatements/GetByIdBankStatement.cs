/*
 * Maps a versioned GET endpoint that fetches one bank statement by the id in the path through
 * MediatR. It returns 404 for a null result and 200 with the statement otherwise.
 */
using Application.Handlers.Queries.BankStatements;
using Asp.Versioning;
using MediatR;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Routing;
using Web.Api.Endpoints;

namespace ReconciliationProApi.Endpoints.BankStatements;
internal sealed class GetByIdBankStatement : IEndpoint
{
    public void MapEndpoint(IEndpointRouteBuilder app)
    {
        var versionSet = app.NewApiVersionSet().HasApiVersion(
            new ApiVersion(ApiVersions.V1)).Build();

        app.MapGet("/api/v{version:apiVersion}/BankStatement/Get-Bank-Statement-By-Id/{id:long}",
                async (long id, ISender sender, CancellationToken cancellationToken) =>
                {
                    var result = await sender.Send(new GetBankStatementByIdQuery(id), cancellationToken);

                    // A null from the handler is the only not-found signal. A request to
                    // Get-Bank-Statement-By-Id/7 for a missing statement yields a 404 with no
                    // body, while any non-null value is serialized into the 200 body.
                    return result == null ? Results.NotFound() : Results.Ok(result);

                }).WithName("GetByIdBankStatement")
            .WithTags("BankStatements")
            .Produces(StatusCodes.Status200OK)
            .ProducesProblem(StatusCodes.Status400BadRequest)
            .ProducesProblem(StatusCodes.Status500InternalServerError)
            .WithApiVersionSet(versionSet)
            .MapToApiVersion(ApiVersions.V1);
    }
}
