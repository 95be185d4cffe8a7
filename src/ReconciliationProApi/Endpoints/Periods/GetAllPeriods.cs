/*
 * Maps a versioned GET route with no parameters that sends a GetAllReconcilePeriodsQuery through
 * MediatR and returns whatever it yields as 200.
 */
using Application.Handlers.Queries.Periods;
using MediatR;
using Microsoft.AspNetCore.Routing;
using Web.Api.Endpoints;
using Asp.Versioning;
using Asp.Versioning.Conventions;

namespace ReconciliationProApi.Endpoints.Periods;

internal sealed class GetAllPeriods : IEndpoint
{
    public void MapEndpoint(IEndpointRouteBuilder app)
    {
        app.MapGet("api/v{version:apiVersion}/ReconcilePeriod/Get-All-Reconcile-Period", async (ISender sender, CancellationToken cancellationToken) =>
        {
            var result = await sender.Send(new GetAllReconcilePeriodsQuery(), cancellationToken);
            // An empty result still comes back as 200, so this endpoint never answers 404.
            return Results.Ok(result);
        })
        .WithName("GetAllPeriods")
        .WithTags("ReconcilePeriod")
        .Produces<List<Domain.Application.Entities.Reconciliation.ReconcilePeriod>>()
        .ProducesProblem(StatusCodes.Status400BadRequest)
        .ProducesProblem(StatusCodes.Status500InternalServerError)
        .WithApiVersionSet(app.NewApiVersionSet().HasApiVersion(ApiVersions.V1).Build())
        .MapToApiVersion(ApiVersions.V1);
    }
}
