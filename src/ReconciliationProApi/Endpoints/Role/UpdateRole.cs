/*
 * Maps an authorized, versioned POST route that builds an UpdateRoleCommand from a posted role id
 * and name, sends it through MediatR, and answers 200 with the success value or with a problem
 * response built from the failed result.
 */
using Application.Handlers.Commands.Roles.UpdateRole;
using MediatR;
using Microsoft.AspNetCore.Routing;
using SharedKernel;
using Web.Api.Extensions;
using Web.Api.Endpoints;
using Application.Abstractions.ExceptionHandlers;
using Asp.Versioning;
using Asp.Versioning.Conventions;

namespace ReconciliationProApi.Endpoints.Role;

internal sealed class UpdateRole : IEndpoint
{
    /// <summary>
    /// This is the request body contract bound from JSON, and both values pass to the command
    /// unchanged, with no validation here.
    /// </summary>
    public sealed record Request(string RoleId, string RoleName);


    public void MapEndpoint(IEndpointRouteBuilder app)
    {
        app.MapPost("api/v{version:apiVersion}/update-role", async (Request request, ISender sender, CancellationToken cancellationToken) =>
        {
            var command = new UpdateRoleCommand(
                request.RoleId,
                request.RoleName
            );

            var result = await sender.Send(command, cancellationToken);

            return result.MatchWithValue(
                success: id => Results.Ok(id),
                failure: _ => CustomResults.Problem(result)
            );
        })
        .WithName("updateRole")
        .WithTags("UserRole")
        .Produces<MessageClass>()
        .ProducesProblem(StatusCodes.Status400BadRequest)
        .ProducesProblem(StatusCodes.Status500InternalServerError)
        .RequireAuthorization()
        .WithApiVersionSet(app.NewApiVersionSet().HasApiVersion(ApiVersions.V1).Build())
        .MapToApiVersion(ApiVersions.V1);
    }
}
