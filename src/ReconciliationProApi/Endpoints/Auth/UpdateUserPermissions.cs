/*
 * Exposes a versioned, authorized POST route that sets the permissions of a role. The JSON body is
 * bound to Request, turned into an update command and sent through MediatR. The outcome is mapped
 * to a 200 or a problem response.
 */
using Application.Abstractions.ExceptionHandlers;
using Application.Handlers.Commands.Users.UpdateRolePermission;
using MediatR;
using Web.Api.Endpoints;
using Web.Api.Extensions;
using Web.Api.Infrastructure;

namespace ReconciliationProApi.Endpoints.Auth;

public class UpdateUserPermissions : IEndpoint
{
    /// <summary>
    /// Bound from the JSON body. Swagger names this nested record's schema with a dot in place of
    /// '+', giving "ReconciliationProApi.Endpoints.Auth.UpdateUserPermissions.Request".
    /// </summary>
    public sealed record Request(string RoleId, List<string> PermissionIds);

    public void MapEndpoint(IEndpointRouteBuilder app)
    {
        app.MapPost("api/v{version:apiVersion}/update-role-permissions", async (
                Request request,
                ISender sender,
                CancellationToken cancellationToken) =>
        {
            // The role id and the full list of permission ids are passed on unchanged, so the
            // handler sees exactly what the caller sent.
            var command = new UpdateRolePermissionsCommand(request.RoleId, request.PermissionIds);

            var result = await sender.Send(command, cancellationToken);

            // A failure hands the whole result to CustomResults.Problem to build the error
            // response.
            return result.MatchWithValue(
               id => Microsoft.AspNetCore.Http.Results.Ok(id),
               errors => CustomResults.Problem(result));
        })
        .WithName("UpdateRolePermissions")
        .RequireAuthorization()
        .WithTags("UserAuth")
        .Produces(StatusCodes.Status200OK)
        .ProducesProblem(StatusCodes.Status400BadRequest)
        .ProducesProblem(StatusCodes.Status500InternalServerError)
        .WithApiVersionSet(app.NewApiVersionSet().HasApiVersion(new Asp.Versioning.ApiVersion(ApiVersions.V1)).Build())
        .MapToApiVersion(ApiVersions.V1);
    }
}
