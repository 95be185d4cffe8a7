/*
 * Maps a version 1 GET route that sends a parameterless GetTransactionTypeListQuery through
 * MediatR and returns its result with a 200 status, with no authorization requirement on the
 * route.
 */
using MediatR;
using Web.Api.Endpoints;
using Application.Handlers.Queries.Transaction.List;
using Domain.External.Dtos.Transaction;

namespace ReconciliationProApi.Endpoints.Utilities;

internal sealed class GetTransactionTypeList : IEndpoint
{
    public void MapEndpoint(IEndpointRouteBuilder app)
    {
        app.MapGet("api/v{version:apiVersion}/Utilities/get-Transaction-Type-list", async (
                ISender sender,
                CancellationToken cancellationToken) =>
            {
                var query = new GetTransactionTypeListQuery();
                var result = await sender.Send(query, cancellationToken);
                // The result is passed to Results.Ok as it is, so a null or empty list from the
                // handler is still returned with status 200.
                return Results.Ok(result);
            })
            .WithTags("Utilities")
            .WithName("GetTransactionTypeList")
            .Produces(StatusCodes.Status200OK)
            .ProducesProblem(StatusCodes.Status400BadRequest)
            .ProducesProblem(StatusCodes.Status500InternalServerError)
            .WithApiVersionSet(app.NewApiVersionSet().HasApiVersion(ApiVersions.V1).Build())
            .MapToApiVersion(ApiVersions.V1);
    }
}
