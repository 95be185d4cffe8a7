/*
 * Maps a version 1 GET route that sends a parameterless GetElementCategoryListQuery through
 * MediatR and returns whatever the handler yields with a 200 status.
 */
using Application.Handlers.Queries.Bank;
using Domain.External.Dtos.Bank;
using MediatR;
using Web.Api.Endpoints;

namespace ReconciliationProApi.Endpoints.Utilities;

internal sealed class GetElementCategoryList : IEndpoint
{
    public void MapEndpoint(IEndpointRouteBuilder app)
    {
        // Unlike the Users routes, this chain has no RequireAuthorization call. The handler result
        // is not inspected for errors, so the 400 and 500 problem metadata describe responses that
        // this lambda itself never produces.
        app.MapGet("api/v{version:apiVersion}/Utilities/Get-Transaction-Element-Categories-List", async (
                ISender sender,
                CancellationToken cancellationToken) =>
            {
                var query = new GetElementCategoryListQuery();
                var result = await sender.Send(query, cancellationToken);
                return Results.Ok(result);
            })
            .WithTags("Utilities")
            .WithName("GetElementCategoryList")
            .Produces(StatusCodes.Status200OK)
            .ProducesProblem(StatusCodes.Status400BadRequest)
            .ProducesProblem(StatusCodes.Status500InternalServerError)
            .WithApiVersionSet(app.NewApiVersionSet().HasApiVersion(ApiVersions.V1).Build())
            .MapToApiVersion(ApiVersions.V1);
    }
}
