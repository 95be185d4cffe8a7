/*
 * Maps a versioned POST route that takes a CreateReconcilePeriodDto from the body, wraps it in a
 * CreateReconcilePeriodCommand, sends it through MediatR and returns the result with 200.
 */
using Application.Handlers.Commands.Periods;
using Domain.External.Dtos.Periods;
using MediatR;
using Microsoft.AspNetCore.Routing;
using Web.Api.Endpoints;
using Asp.Versioning;
using Asp.Versioning.Conventions;

namespace ReconciliationProApi.Endpoints.Periods;

internal sealed class Create : IEndpoint
{

    public void MapEndpoint(IEndpointRouteBuilder app)
    {
        app.MapPost("api/v{version:apiVersion}/ReconcilePeriod/Create-Reconcile-Period", async (CreateReconcilePeriodDto request, ISender sender, CancellationToken cancellationToken) =>
        {
            // The command is built here from the bound DTO, so clients post the DTO shape and
            // never construct the command themselves.
            var result = await sender.Send(new CreateReconcilePeriodCommand(request), cancellationToken);
            return Results.Ok(result);
        })
        .WithName("Create")
        .WithTags("ReconcilePeriod")
        .Produces<long>()
        .ProducesProblem(StatusCodes.Status400BadRequest)
        .ProducesProblem(StatusCodes.Status500InternalServerError)
        .WithApiVersionSet(app.NewApiVersionSet().HasApiVersion(ApiVersions.V1).Build())
        .MapToApiVersion(ApiVersions.V1);
    }
}
