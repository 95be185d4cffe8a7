/*
 * Exposes admin user creation over HTTP. The JSON body is mapped to a command and sent through
 * MediatR, and an error reply becomes a problem response.
 */
using MediatR;
using Application.Handlers.Commands.Users.CreateAdminUser;
using Web.Api.Extensions;

namespace Web.Api.Endpoints.Users;

internal sealed class CreateAdminUser : IEndpoint
{
    /// <summary>
    /// Bound from the JSON body; its five fields pass to the command in the same order.
    /// </summary>
    public sealed record Request(string Email, string FirstName, string PhoneNumber, string UserName, string TypeId);

    public void MapEndpoint(IEndpointRouteBuilder app)
        => app.MapPost("api/v{version:apiVersion}/users/create-admin-user", async (Request request, ISender sender, CancellationToken cancellationToken) =>
        {
            var command = new CreateAdminUserCommand(request.Email, request.FirstName, request.PhoneNumber, request.UserName, request.TypeId);
            var result = await sender.Send(command, cancellationToken);

            // On success the handler's value is returned as a 200 response; otherwise
            // CustomResults.Problem picks the status from the errors.
            return result.MatchWithValue(
                   id => Results.Ok(id),
                   _ => Application.Abstractions.ExceptionHandlers.CustomResults.Problem(result));
        })
        .RequireAuthorization(Tags.UserAuth)
        .WithTags(Tags.Users)
        .WithName("CreateAdminUser")
        .Produces<SharedKernel.MessageClass>(StatusCodes.Status200OK)
        .ProducesProblem(StatusCodes.Status400BadRequest)
        .ProducesProblem(StatusCodes.Status500InternalServerError)
        .WithApiVersionSet(app.NewApiVersionSet().HasApiVersion(ApiVersions.V1).Build())
        .MapToApiVersion(ApiVersions.V1);
}
