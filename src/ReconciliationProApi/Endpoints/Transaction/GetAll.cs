/*
 * Maps a versioned GET route with no inputs that builds a fresh list query on each call, sends it
 * through MediatR and returns the handler's result directly.
 */
using System.Threading;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Routing;
using Asp.Versioning.Conventions;
using Scalar.AspNetCore;
using MediatR;
using Application.Handlers.Queries.Transaction.GetAll;
using Web.Api.Endpoints;
using Web.Api.Extensions;

namespace ReconciliationProApi.Endpoints.Transaction;

internal sealed class GetAll : IEndpoint
{
    public void MapEndpoint(IEndpointRouteBuilder app)
    {
        app.MapGet("api/v{version:apiVersion}/Transaction/Get-All-Transaction-Lists", async Task<IResult> (
                                                                            ISender sender, 
                                                                            CancellationToken cancellationToken) =>
        {
            // The query is built with no arguments, so nothing from the request can narrow what it
            // asks for.
            var query = new GetTransactionDefinitionsQuery();
            var result = await sender.Send(query, cancellationToken);

            // Unlike the create route, the result is not wrapped with ApiResults.Success, and even
            // a null result comes back as 200.
            return Results.Ok(result);

        })
        .Produces(StatusCodes.Status200OK)
        .ProducesProblem(StatusCodes.Status400BadRequest)
        .ProducesProblem(StatusCodes.Status500InternalServerError)
        .WithName(nameof(GetAll))
        .WithTags("Transaction")
        .WithApiVersionSet(app.NewApiVersionSet().HasApiVersion(ApiVersions.V1).Build())
        .MapToApiVersion(ApiVersions.V1);
    }
}
