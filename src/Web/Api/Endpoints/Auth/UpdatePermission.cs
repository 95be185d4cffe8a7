/*
 * Maps a versioned POST endpoint that binds the permission fields from the JSON body. It copies
 * them one by one into an UpdatePermissionCommand and sends that through MediatR. The reply is 200
 * with the result's value, or a problem response built from the failed result.
 */
using Application.Abstractions.ExceptionHandlers;
using Application.Handlers.Commands.Permissions.UpdatePermission;
using MediatR;
using Microsoft.AspNetCore.Mvc;
using SharedKernel;
using Web.Api.Extensions;

namespace Web.Api.Endpoints.Auth;

internal sealed class UpdatePermission : IEndpoint
{
    /// <summary>
    /// Fields are copied by position into UpdatePermissionCommand, and most of them are strings. If
    /// the order changes here but not in the command, values can land in the wrong field without a
    /// compile error. PermissionOrder is nullable, so leaving it out of the JSON binds null.
    /// </summary>
    public sealed record Request(string PermissionId, string PermissionUrl, string PermissionName, string SectionName, string ParentPermissionCode, string PermissionCode, string MenuFileName, string ImgClass, string SectionImgClass, int? PermissionOrder, string RoleId);

    public void MapEndpoint(IEndpointRouteBuilder app)
    {
        app.MapPost("api/v{version:apiVersion}/update-permision",
           async ([FromBody] Request request, ISender sender, CancellationToken cancellationToken) =>
           {

               // The argument order must match the Request record and the command's parameters
               // exactly.
               var command = new UpdatePermissionCommand(request.PermissionId, request.PermissionUrl, request.PermissionName, request.SectionName, request.ParentPermissionCode, request.PermissionCode, request.MenuFileName, request.ImgClass, request.SectionImgClass, request.PermissionOrder, request.RoleId);
               var result = await sender.Send(command, cancellationToken);
               // On failure the lambda's error argument is ignored, and the full result is passed
               // on.
               var response = result.MatchWithValue(
                   id => Results.Ok(id),
                   _ => CustomResults.Problem(result));

               return response;
           }).RequireAuthorization(Tags.UserAuth)
           .WithName(nameof(UpdatePermission))
           .WithTags(Tags.UserAuth)
           .Produces<MessageClass>()
           .ProducesProblem(StatusCodes.Status400BadRequest)
           .ProducesProblem(StatusCodes.Status500InternalServerError)
           .WithApiVersionSet(app.NewApiVersionSet().HasApiVersion(ApiVersions.V1).Build())
           .MapToApiVersion(ApiVersions.V1);
    }
}
