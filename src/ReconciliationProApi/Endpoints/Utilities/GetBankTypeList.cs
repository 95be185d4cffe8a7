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
                var result = await sender.Send(new GetBankTypeListQuery(), cancellationToken);
                return Results.Ok(result);
            })
            .WithTags("Utilities")
            .WithName("GetBankTypeList")
            .Produces(200)
            .ProducesProblem(400)
            .ProducesProblem(500)
            .WithApiVersionSet(app.NewApiVersionSet().HasApiVersion(1).Build())
            .MapToApiVersion(1);
    }
}
