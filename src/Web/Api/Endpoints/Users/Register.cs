/*
 * Maps a versioned POST route that binds a Request from the JSON body and copies its five fields,
 * in order, into a RegisterUserCommand sent through MediatR. A success returns the whole
 * Response<User> as 200 OK, and errors become a problem response.
 */
using MediatR;
using Application.Handlers.Commands.Users.Register;
using Domain.Application.Entities.Users;
using Application.Helper;
using Web.Api.Extensions;

namespace Web.Api.Endpoints.Users;

internal sealed class Register : IEndpoint
{
    /// <summary>
    /// RoleId arrives as a string and is passed to the command unchanged, without being parsed
    /// here.
    /// </summary>
    public record Request(string Email,string FirstName,string LastName , string Password, string RoleId);

    public void MapEndpoint(IEndpointRouteBuilder app) 
        => app.MapPost("api/v{version:apiVersion}/users/register", async (Request request, ISender sender, CancellationToken cancellationToken) =>
        {
            var command = new RegisterUserCommand(request.Email, request.FirstName, request.LastName, request.Password , request.RoleId );
            ErrorOr.ErrorOr<Response<User>> result = await sender.Send(command,cancellationToken); 

            return result.MatchWithValue(
                   id => Results.Ok(id),
                   _ => Application.Abstractions.ExceptionHandlers.CustomResults.Problem(result));
        })

        .WithTags(Tags.Users)
        .WithName("RegisterUser")
        .Produces<Response<User>>(StatusCodes.Status200OK)
        .ProducesProblem(StatusCodes.Status400BadRequest)
        .ProducesProblem(StatusCodes.Status500InternalServerError)
        .WithApiVersionSet(app.NewApiVersionSet().HasApiVersion(ApiVersions.V1).Build())
        .MapToApiVersion(ApiVersions.V1);
}
