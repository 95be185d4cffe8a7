/*
 * Updates a transaction definition. The request body binds straight to
 * UpdateTransactionDefinitionQuery, which is sent through MediatR and yields a boolean.
 */
using Application.Handlers.Queries.Transaction.Update;
using MediatR;
using Web.Api.Endpoints;
using Web.Api.Extensions;

namespace ReconciliationProApi.Endpoints.Transaction;
internal sealed class UpdateTransaction : IEndpoint
{
    public void MapEndpoint(IEndpointRouteBuilder app)
    {
        app.MapPost("api/v{version:apiVersion}/Transaction/Update-Transaction-Definition",
            async (UpdateTransactionDefinitionQuery command, ISender sender, CancellationToken cancellationToken) =>
            {
                var result = await sender.Send(command, cancellationToken);
                // True gives a 200 with a fixed message, and false is reported as 404. This lambda
                // never builds a problem response itself.
                return result ? Results.Ok("Updated successfully") : Results.NotFound();
            })
            .WithName(nameof(UpdateTransaction))
            .WithTags(nameof(Transaction))
            .Produces<string>(StatusCodes.Status200OK)
            .ProducesProblem(StatusCodes.Status400BadRequest)
            .ProducesProblem(StatusCodes.Status500InternalServerError)
            .WithApiVersionSet(app.NewApiVersionSet().HasApiVersion(ApiVersions.V1).Build())
            .MapToApiVersion(ApiVersions.V1);
    }
}
