/*
 * Maps a versioned POST that completes a password reset. It copies the token and both password
 * fields from the body into a reset command, sends it through MediatR, and maps its result to 200
 * or a problem response.
 */
using System.Threading;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Routing;
using Asp.Versioning.Conventions;
using Scalar.AspNetCore;
using Swashbuckle.AspNetCore.SwaggerGen;
using MediatR;
using Application.Abstractions.ExceptionHandlers;
using Application.Handlers.Commands.Users.ResetPassword;
using Application.Models;
using Web.Api.Endpoints;
using Web.Api.Extensions;

namespace ReconciliationProApi.Endpoints.Users;

public sealed class ResetPassword : IEndpoint
{
    public void MapEndpoint(IEndpointRouteBuilder app)
    {
        app.MapPost("api/v{version:apiVersion}/users/reset-password", async Task<IResult> (ResetPasswordRequest request, ISender sender, CancellationToken cancellationToken) =>
        {
            // The endpoint does not compare NewPassword with ConfirmPassword itself; both go into
            // the command in that order, after the token.
            var command = new ResetPasswordCommand(request.VerificationToken, request.NewPassword, request.ConfirmPassword);
            var result = await sender.Send(command, cancellationToken);

            // Success returns the value as is; failure passes the whole result to
            // CustomResults.Problem.
            return result.MatchWithValue(
                id => Results.Ok(id),
                _ => CustomResults.Problem(result));
        })
        .Produces(StatusCodes.Status200OK)
        .ProducesProblem(StatusCodes.Status400BadRequest)
        .ProducesProblem(StatusCodes.Status500InternalServerError)
        .WithTags("Users")
        .WithName(nameof(ResetPassword))
        .WithApiVersionSet(app.NewApiVersionSet().HasApiVersion(ApiVersions.V1).Build())
        .MapToApiVersion(ApiVersions.V1);
    }
}
