/*
 * Maps a versioned POST route that takes a transaction definition payload from the JSON body. It
 * passes the payload unchanged through the MediatR sender and answers 200 with the handler's
 * result wrapped together with a fixed success message.
 */
using System.Threading;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Http.HttpResults;
using Microsoft.AspNetCore.Routing;
using static Microsoft.AspNetCore.Http.StatusCodes;
using Asp.Versioning.Conventions;
using Scalar.AspNetCore;
using MediatR;
using Application.Handlers.Queries.Transaction.Create;
using Domain.Models;
using Web.Api.Endpoints;
using Web.Api.Extensions;

namespace ReconciliationProApi.Endpoints.Transaction;

internal sealed class CreateTransction : IEndpoint
{
    public void MapEndpoint(IEndpointRouteBuilder app)
    {
        // The definition object is bound from the body because it is a complex type on a POST,
        // while ISender and the cancellation token come from the framework.
        app.MapPost("api/v{version:apiVersion}/Transaction/Create-transaction-definition", async Task<IResult> (
                                                            CreateTransactionDefinitionQuery command,
                                                            ISender sender,
                                                            CancellationToken cancellationToken) =>
        {
            var result = await sender.Send(command, cancellationToken);

            // Nothing here inspects the result, so every completed send yields 200; only an
            // exception thrown during the send leads to another response.
            return Results.Ok(ApiResults.Success(result, "Transaction definition created successfully"));

        })
        .Produces(Status200OK)
        .ProducesProblem(Status400BadRequest)
        .ProducesProblem(Status500InternalServerError)
        .WithName(nameof(CreateTransction))
        .WithTags("Transaction")
        .WithApiVersionSet(app.NewApiVersionSet().HasApiVersion(ApiVersions.V1).Build())
        .MapToApiVersion(ApiVersions.V1);
    }
}
