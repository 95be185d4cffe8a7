/*
 * Maps an authorized version 1 POST route that takes a payer identifier from the request body,
 * wraps it in a GetPasswordCommand and dispatches it through MediatR. The ErrorOr<MessageClass>
 * outcome is turned into HTTP: the success lambda returns 200 with the message, and the error
 * lambda ignores its error list and passes the whole result to CustomResults.Problem.
 */
using Application.Abstractions.ExceptionHandlers;
using Application.Handlers.Commands.Users.GetPassword;
using ErrorOr;
using MediatR;
using SharedKernel;
using Web.Api.Endpoints;
using Web.Api.Extensions;

namespace ReconciliationProApi.Endpoints.Users;

internal sealed class GetPassword : IEndpoint
{
    public void MapEndpoint(IEndpointRouteBuilder app)
    {
        // The version segment in the route is bound by the version set chained below, so only
        // version 1 requests reach this handler.
        app.MapPost("api/v{version:apiVersion}/users/get-password", async (
                GetPasswordRequest request,
                ISender sender,
                CancellationToken cancellationToken) =>
            {
                // Create command
                var command = new GetPasswordCommand(request.PayerUtin);
                
                // Process result
                ErrorOr<MessageClass> result = await sender.Send(command, cancellationToken);
                // Match result
                return result.MatchWithValue(
                    success => Results.Ok(success),
                    errors => CustomResults.Problem(result));
            })
            .WithTags("Users")
            .WithName("GetPassword")
            .Produces(StatusCodes.Status200OK)
            .ProducesProblem(StatusCodes.Status400BadRequest)
            .ProducesProblem(StatusCodes.Status500InternalServerError)
            .RequireAuthorization()
            .WithApiVersionSet(app.NewApiVersionSet().HasApiVersion(ApiVersions.V1).Build())
            .MapToApiVersion(ApiVersions.V1);
    }
}
