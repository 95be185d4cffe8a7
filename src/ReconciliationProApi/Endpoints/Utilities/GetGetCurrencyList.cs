/*
 * Maps a version 1 GET route that sends a parameterless GetCurrencyListQuery through MediatR and
 * wraps the handler's result in a 200 response without checking it.
 */
using MediatR;
using Web.Api.Endpoints;
using Application.Handlers.Queries.Currency.CurrencyList;
using Domain.External.Dtos.Currency;

namespace ReconciliationProApi.Endpoints.Utilities;

internal sealed class GetGetCurrencyList : IEndpoint
{
    public void MapEndpoint(IEndpointRouteBuilder app)
    {
        // The route segment is lowercase get-currency-list and the endpoint name is
        // GetCurrencyList, so the doubled Get in the class name appears in neither.
        app.MapGet("api/v{version:apiVersion}/Utilities/get-currency-list", async (
                ISender sender,
                CancellationToken cancellationToken) =>
            {
                var query = new GetCurrencyListQuery();
                var result = await sender.Send(query, cancellationToken);
                return Results.Ok(result);
            })
            .WithTags("Utilities")
            .WithName("GetCurrencyList")
            .Produces(StatusCodes.Status200OK)
            .ProducesProblem(StatusCodes.Status400BadRequest)
            .ProducesProblem(StatusCodes.Status500InternalServerError)
            .WithApiVersionSet(app.NewApiVersionSet().HasApiVersion(ApiVersions.V1).Build())
            .MapToApiVersion(ApiVersions.V1);
    }
}
