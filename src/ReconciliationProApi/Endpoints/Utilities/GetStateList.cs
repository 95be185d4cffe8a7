/*
 * Exposes the state list over HTTP. MediatR carries the query to its handler, and the ErrorOr
 * reply decides the response.
 */
using Application.Abstractions.ExceptionHandlers;
using Application.Handlers.Queries.States.GetStateList;
using MediatR;
using Web.Api.Endpoints;
using Web.Api.Extensions;

namespace ReconciliationProApi.Endpoints.Utilities;

/// <summary>
/// Maps the state lookup, which the registration service answers, as a version 1 GET route; an
/// empty list is the handler's NotFound.
/// </summary>
internal sealed class GetStateList : IEndpoint
{
    public void MapEndpoint(IEndpointRouteBuilder app)
    {
        app.MapGet("api/v{version:apiVersion}/Utilities/get-state-list", async (
                ISender sender,
                CancellationToken cancellationToken) =>
            {
                var result = await sender.Send(new GetStateListQuery(), cancellationToken);
                // A value becomes a 200 response with the states; any error list is turned by
                // CustomResults.Problem into a problem response whose status follows the error
                // type.
                return result.MatchWithValue(
                    states => Results.Ok(states),
                    _ => CustomResults.Problem(result));
            })
            .WithTags("Utilities")
            .WithName("GetStateList")
            .Produces(StatusCodes.Status200OK)
            .ProducesProblem(StatusCodes.Status404NotFound)
            .ProducesProblem(StatusCodes.Status500InternalServerError)
            .WithApiVersionSet(app.NewApiVersionSet().HasApiVersion(ApiVersions.V1).Build())
            .MapToApiVersion(ApiVersions.V1);
    }
}
