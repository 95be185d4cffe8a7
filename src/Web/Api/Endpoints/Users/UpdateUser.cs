/*
 * Maps an authorized, versioned POST route that sends the caller's email, first name and last name
 * as an update command through MediatR, replying 200 with the handler's value or with a problem
 * response.
 */
using Application.Abstractions.ExceptionHandlers;
using Application.Handlers.Commands.Users.Register;
using Asp.Versioning;
using MediatR;
using Web.Api.Extensions;

namespace Web.Api.Endpoints.Users;

public class UpdateUser : IEndpoint
{
    public void MapEndpoint(IEndpointRouteBuilder app)
    {
        app.MapPost("api/v{version:apiVersion}/users/update-user-profile", async (Request request, ISender sender, CancellationToken cancellationToken) =>
            {
                var command = new UpdateUserProfileCommand(request.Email, request.FirstName, request.LastName);

                var result = await sender.Send(command, cancellationToken);

                // The second branch ignores its argument and asks the result itself for the
                // problem response; the declared 400 and 500 entries describe those failures for
                // API metadata.
                return result.MatchWithValue(
                id => Results.Ok(id),
                _ => result.Problem());
            })
            .WithApiVersionSet(app.NewApiVersionSet().HasApiVersion(new ApiVersion(ApiVersions.V1)).Build())
            .MapToApiVersion(ApiVersions.V1)
            .WithName("UpdateUserProfile")
            .WithTags("Users")
            .RequireAuthorization()
            .Produces(StatusCodes.Status200OK)
            .ProducesProblem(StatusCodes.Status400BadRequest)
            .ProducesProblem(StatusCodes.Status500InternalServerError);
    }

    public sealed record Request(string Email, string FirstName, string LastName);
}
