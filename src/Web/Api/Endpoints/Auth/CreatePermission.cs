/*
 * Maps a versioned POST route that binds a JSON body to the nested Request record, copies it into
 * a permission-creation command and sends it through MediatR. The handler's result then decides
 * the HTTP reply: 200 with the returned value on success, otherwise a problem response built from
 * the result.
 */
using Application.Abstractions.ExceptionHandlers;
using Application.Handlers.Commands.Permissions.CreatePermission;
using Asp.Versioning;
using MediatR;
using Web.Api.Extensions;

namespace Web.Api.Endpoints.Auth;

internal sealed class CreatePermission : IEndpoint
{
    public void MapEndpoint(IEndpointRouteBuilder app)
    {
        app.MapPost("api/v{version:apiVersion}/create-permision", async (Request request, ISender sender, CancellationToken cancellationToken) =>
        {
            // Arguments are positional, so their order must match the command's constructor;
            // swapping two string fields would still compile but pass values into the wrong
            // properties.
            var command = new CreatePermissionsCommand(
                request.PermissionUrl,
                request.PermissionName,
                request.SectionName,
                request.ParentPermissionCode,
                request.PermissionCode,
                request.MenuFileName,
                request.ImgClass,
                request.SectionImgClass,
                request.PermissionOrder,
                request.RoleId
                );

            var result = await sender.Send(command, cancellationToken);

            return result.MatchWithValue(
                id => Results.Ok(id),
                _ => result.Problem());
        })
            .WithApiVersionSet(app.NewApiVersionSet().HasApiVersion(new ApiVersion(ApiVersions.V1)).Build())
            .MapToApiVersion(ApiVersions.V1)
            .WithName("CreatePermission")
            .WithTags("UserAuth")
            .Produces(StatusCodes.Status200OK)
            .ProducesProblem(StatusCodes.Status400BadRequest)
            .ProducesProblem(StatusCodes.Status500InternalServerError);
            
    }
/// <summary>
/// PermissionOrder is the only nullable field, so a body that leaves it out binds it as null rather
/// than zero.
/// </summary>
public sealed record Request(
    string PermissionUrl,
    string PermissionName,
    string SectionName,
    string ParentPermissionCode,
    string PermissionCode,
    string MenuFileName,
    string ImgClass,
    string SectionImgClass,
    int? PermissionOrder,
    string RoleId);
}
