/*
 * Maps the versioned login POST. The email and password from the JSON body become a login command,
 * MediatR runs it, and the returned result object is turned into either 200 with its value or a
 * problem response.
 */
using System.Threading;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Http.HttpResults;
using Microsoft.AspNetCore.Routing;
using static Microsoft.AspNetCore.Http.StatusCodes;

using Asp.Versioning.Conventions;

using MediatR;

using Application.Abstractions.ExceptionHandlers;
using Application.Handlers.Commands.Users.Login;

using SharedKernel;

using Web.Api.Endpoints;
using Web.Api.Extensions;

namespace ReconciliationProApi.Endpoints.Users;

internal sealed class Login : IEndpoint
{
    public void MapEndpoint(IEndpointRouteBuilder app)
    {
        app.MapPost("api/v{version:apiVersion}/users/login", async Task<IResult> (Request request, ISender sender, CancellationToken cancellationToken) =>
        {
            // The third argument is always false from this route; only Email and Password come
            // from the caller.
            var command = new LoginUserCommand(request.Email, request.Password, false);
            var result = await sender.Send(command, cancellationToken).ConfigureAwait(false);

            // The failure branch ignores its parameter and hands the whole result to
            // CustomResults.Problem, which builds the error response from it.
            return result.MatchWithValue(
                data => Results.Ok(data),
                _ => CustomResults.Problem(result));

        })
        .Produces(Status200OK)
        .ProducesProblem(Status400BadRequest)
        .ProducesProblem(Status500InternalServerError)
        .WithName("Login")
        .WithTags("Users")
        .WithApiVersionSet(app.NewApiVersionSet().HasApiVersion(ApiVersions.V1).Build())
        .MapToApiVersion(ApiVersions.V1);
    }

    public sealed record Request(string Email, string Password);
}
