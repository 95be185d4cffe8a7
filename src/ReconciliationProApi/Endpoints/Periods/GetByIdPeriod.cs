/*
 * Maps a versioned GET route that loads one reconcile period by its long id through
 * GetReconcilePeriodByIdQuery, answering 200 with the entity or 404 when the handler returns null.
 */
using Application.Handlers.Queries.Periods;
using MediatR;
using Microsoft.AspNetCore.Routing;
using Web.Api.Endpoints;
using Asp.Versioning;
using Asp.Versioning.Conventions;

namespace ReconciliationProApi.Endpoints.Periods;

internal sealed class GetByIdPeriod : IEndpoint
{
    public void MapEndpoint(IEndpointRouteBuilder app)
    {
        app.MapGet("api/v{version:apiVersion}/ReconcilePeriod/Get-Reconcile-Period-By-Id/{periodId:long}", async (long periodId, ISender sender, CancellationToken cancellationToken) =>
        {
            var result = await sender.Send(new GetReconcilePeriodByIdQuery(periodId), cancellationToken);
            // A null result is the only signal for a missing period, so for example periodId 42
            // with no match gives a 404 with no body.
            return result is not null ? Results.Ok(result) : Results.NotFound();
        })
        .WithName("GetByIdPeriod")
        .WithTags("ReconcilePeriod")
        .Produces<Domain.Application.Entities.Reconciliation.ReconcilePeriod>()
        .ProducesProblem(StatusCodes.Status400BadRequest)
        .ProducesProblem(StatusCodes.Status500InternalServerError)
        .WithApiVersionSet(app.NewApiVersionSet().HasApiVersion(ApiVersions.V1).Build())
        .MapToApiVersion(ApiVersions.V1);
    }
}
