/*
 * Maps an authorized version 1 POST route that turns a password-change request body into a
 * ChangePasswordCommand and sends it through MediatR. The ErrorOr outcome becomes an HTTP result:
 * a 200 carrying the message on success, otherwise a problem response built from the result.
 */
using Application.Abstractions.ExceptionHandlers;
using Application.Handlers.Commands.Users.ChangePassword;
using Application.Models;
using ErrorOr;
using MediatR;
using SharedKernel;
using Web.Api.Endpoints;

namespace ReconciliationProApi.Endpoints.Users;

public sealed class ChangePassword : IEndpoint
{
    public void MapEndpoint(IEndpointRouteBuilder app)
    {
        app.MapPost("api/v{version:apiVersion}/users/change-password", async (
                ChangePasswordRequest request,
                ISender sender,
                CancellationToken cancellationToken) =>
            {
                var command = new ChangePasswordCommand(request.CurrentPassword, request.NewPassword);
                ErrorOr<MessageClass> result = await sender.Send(command, cancellationToken);

                // Match result
                return result.IsError ? CustomResults.Problem(result) : Results.Ok(result.Value);
            })
            .WithTags("Users")
            .WithName("ChangePassword")
            .Produces(StatusCodes.Status200OK)
            .ProducesProblem(StatusCodes.Status400BadRequest)
            .ProducesProblem(StatusCodes.Status500InternalServerError)
            .RequireAuthorization()
            .WithApiVersionSet(app.NewApiVersionSet().HasApiVersion(ApiVersions.V1).Build())
            .MapToApiVersion(ApiVersions.V1);
    }
}
