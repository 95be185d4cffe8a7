/*
 * Maps a versioned POST that starts password recovery. Only the email from the posted body is
 * placed in a recovery command, which MediatR runs, and its result object becomes 200 with the
 * success value or a problem response.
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
using Application.Handlers.Commands.Users.RecoverPassword;
using Application.Models;
using Web.Api.Endpoints;
using Web.Api.Extensions;

namespace ReconciliationProApi.Endpoints.Users;

public sealed class PasswordResetRequest : IEndpoint
{
    public void MapEndpoint(IEndpointRouteBuilder app)
    {
        app.MapPost("api/v{version:apiVersion}/users/password-reset-request", async Task<IResult> (PasswordRecoverRequest request, ISender sender, CancellationToken cancellationToken) =>
        {
            // Any other members of the request model are not forwarded; the command receives just
            // the email.
            var command = new PasswordRecoveryCommand(request.Email);
            var result = await sender.Send(command, cancellationToken);

            // On success the value is returned unchanged inside 200; on failure the whole result,
            // not the lambda argument, goes to CustomResults.Problem.
            return result.MatchWithValue(
                id => Results.Ok(id),
                _ => CustomResults.Problem(result));
        })
        .Produces(StatusCodes.Status200OK)
        .ProducesProblem(StatusCodes.Status400BadRequest)
        .ProducesProblem(StatusCodes.Status500InternalServerError)
        .WithTags("Users")
        .WithName(nameof(PasswordResetRequest))
        .WithApiVersionSet(app.NewApiVersionSet().HasApiVersion(ApiVersions.V1).Build())
        .MapToApiVersion(ApiVersions.V1);
    }
}
