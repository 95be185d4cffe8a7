/*
 * Maps a versioned GET route that looks up one transaction definition by an integer id. It sends a
 * query through MediatR and turns a null result into 404.
 */
using System.Threading;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Routing;
using Asp.Versioning.Conventions;
using Scalar.AspNetCore;
using MediatR;
using Web.Api.Endpoints;
using Web.Api.Extensions;
using Application.Handlers.Queries.Transaction.GetById;

namespace ReconciliationProApi.Endpoints.Transaction;

internal sealed class GetById : IEndpoint
{
    public void MapEndpoint(IEndpointRouteBuilder app)
    {
        // The route template has no {id} segment, so id is read from the query string, as in
        // ...?id=7; a missing or non-integer id fails binding with 400 before the lambda runs.
        app.MapGet("api/v{version:apiVersion}/Transaction/Get-All-Transaction-By-Id", async Task<IResult> (
                                                                            int id, 
                                                                            ISender sender, 
                                                                            CancellationToken cancellationToken) =>
        {
            var query = new GetTransactionDefinitionByIdQuery(id);
            var result = await sender.Send(query, cancellationToken);
            // Any non-null result is returned as 200, whatever its contents.
            return result is not null ? Results.Ok(result) : Results.NotFound();

        })
        .Produces(StatusCodes.Status200OK)
        .ProducesProblem(StatusCodes.Status400BadRequest)
        .ProducesProblem(StatusCodes.Status500InternalServerError)
        .WithName(nameof(GetById))
        .WithTags("Transaction")
        .WithApiVersionSet(app.NewApiVersionSet().HasApiVersion(ApiVersions.V1).Build())
        .MapToApiVersion(ApiVersions.V1);
    }
}
