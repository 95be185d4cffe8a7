/*
 * Maps a versioned POST route that disables one reconcile period by id through a
 * DisableReconcilePeriodCommand and returns the handler's result, documented as a bool, with
 * status 200.
 */
using Application.Handlers.Queries.Periods;
using MediatR;
using Microsoft.AspNetCore.Routing;
using Web.Api.Endpoints;
using Asp.Versioning;
using Asp.Versioning.Conventions;

namespace ReconciliationProApi.Endpoints.Periods;

internal sealed class DisablePeriod : IEndpoint
{
    public void MapEndpoint(IEndpointRouteBuilder app)
    {
        // Because of the :long constraint, a non-numeric or out-of-range id fails route matching,
        // so no handler runs and the request gets a 404.
        app.MapPost("api/v{version:apiVersion}/ReconcilePeriod/Disable/{periodId:long}", async (long periodId, ISender sender, CancellationToken cancellationToken) =>
        {
            var result = await sender.Send(new DisableReconcilePeriodCommand(periodId), cancellationToken);
            return Results.Ok(result);
        })
        .WithName("DisablePeriod")
        .WithTags("ReconcilePeriod")
        .Produces<bool>()
        .ProducesProblem(StatusCodes.Status400BadRequest)
        .ProducesProblem(StatusCodes.Status500InternalServerError)
        .WithApiVersionSet(app.NewApiVersionSet().HasApiVersion(ApiVersions.V1).Build())
        .MapToApiVersion(ApiVersions.V1);
    }
}
