/*
 * Exposes the bank type lookup over HTTP. The route sends an empty query through MediatR and
 * returns the reply.
 */
using Application.Handlers.Queries.Bank;
using MediatR;
using Web.Api.Endpoints;

namespace ReconciliationProApi.Endpoints.Utilities;

/// <summary>
/// Maps the bank type lookup as a version 1 GET route.
/// </summary>
internal sealed class GetBankTypeList : IEndpoint
{
    public void MapEndpoint(IEndpointRouteBuilder app)
    {
        app.MapGet("api/v{version:apiVersion}/Utilities/get-bank-type-list", async (
                ISender sender,
                CancellationToken cancellationToken) =>
            {
                // Whatever the handler returns is sent as a 200 response, even an empty list,
                // because no error branch is taken.
                var result = await sender.Send(new GetBankTypeListQuery(), cancellationToken);
                return Results.Ok(result);
            })
            .WithTags("Utilities")
            .WithName("GetBankTypeList")
            .Produces(StatusCodes.Status200OK)
            .ProducesProblem(StatusCodes.Status400BadRequest)
            .ProducesProblem(StatusCodes.Status500InternalServerError)
            .WithApiVersionSet(app.NewApiVersionSet().HasApiVersion(ApiVersions.V1).Build())
            .MapToApiVersion(ApiVersions.V1);
    }
}
