/*
 * Maps a versioned POST endpoint that reads a permission id from the JSON body and wraps it in a
 * DeletePermissionCommand. The command goes through MediatR, and the reply is either 200 with the
 * result's value or a problem response built from the whole result.
 */
using Application.Abstractions.ExceptionHandlers;
using Application.Handlers.Commands.Permissions.DeletePermision;
using MediatR;
using Microsoft.AspNetCore.Mvc;
using SharedKernel;
using Web.Api.Extensions;

namespace Web.Api.Endpoints.Auth;

internal sealed class DeletePermission : IEndpoint
{
    public sealed record Request(string PermissionId);

    public void MapEndpoint(IEndpointRouteBuilder app)
    {
        // The route has a version segment, but only version 1 is mapped, so a request for any
        // other version does not match this handler.
        app.MapPost("api/v{version:apiVersion}/delete-permision",
           async ([FromBody] Request request, ISender sender, CancellationToken cancellationToken) =>
           {

               var command = new DeletePermissionCommand(request.PermissionId);
               var result = await sender.Send(command, cancellationToken);
               // On failure, the whole result is handed to CustomResults.Problem, not the error
               // passed to the lambda.
               var response = result.MatchWithValue(
                   id => Results.Ok(id),
                   _ => CustomResults.Problem(result));

               return response;
           }).RequireAuthorization(Tags.UserAuth)
           .WithName(nameof(DeletePermission))
           .WithTags(Tags.UserAuth)
           .Produces<MessageClass>()
           .ProducesProblem(StatusCodes.Status400BadRequest)
           .ProducesProblem(StatusCodes.Status500InternalServerError)
           .WithApiVersionSet(app.NewApiVersionSet().HasApiVersion(ApiVersions.V1).Build())
           .MapToApiVersion(ApiVersions.V1);
    }
}
