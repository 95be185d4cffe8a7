/*
 * Maps a versioned POST route that closes one reconcile period by id through PeriodCloseCommand
 * and turns the handler's bool into a response without a body.
 */
using Application.Handlers.Queries.Periods;
using MediatR;
using Microsoft.AspNetCore.Routing;
using Web.Api.Endpoints;
using Asp.Versioning;
using Asp.Versioning.Conventions;

namespace ReconciliationProApi.Endpoints.Periods;

internal sealed class PeriodClose : IEndpoint
{
    public void MapEndpoint(IEndpointRouteBuilder app)
    {
        app.MapPost("api/v{version:apiVersion}/ReconcilePeriod/reconcile-periods-close/{periodId:long}", async (long periodId, ISender sender, CancellationToken cancellationToken) =>
        {
            var result = await sender.Send(new Application.Handlers.Queries.Periods.PeriodCloseCommand(periodId), cancellationToken);

            // True becomes an empty 200 and false an empty 404, so every false from the handler,
            // whatever its cause, reaches the client as not found.
            return result ? Results.Ok() : Results.NotFound();
        })
            .WithName("PeriodClose")
            .WithTags("ReconcilePeriod")
            .Produces(StatusCodes.Status200OK)
            .ProducesProblem(StatusCodes.Status400BadRequest)
            .ProducesProblem(StatusCodes.Status500InternalServerError)
            .WithApiVersionSet(app.NewApiVersionSet().HasApiVersion(ApiVersions.V1).Build())
            .MapToApiVersion(ApiVersions.V1);
    }
}
