/*
 * Exposes an authenticated POST route that deletes a role by id. The body's RoleId goes into a
 * DeleteRoleCommand sent through MediatR. The result maps to a 200 with the handler's value or to
 * a problem response.
 */
using Application.Abstractions.ExceptionHandlers;
using Application.Handlers.Commands.Roles.DeleteRole;
using MediatR;
using SharedKernel;
using Web.Api.Endpoints;
using Web.Api.Extensions;

namespace ReconciliationProApi.Endpoints.Role;
internal sealed class DeleteRole : IEndpoint
{
    public sealed record Request(string RoleId);

    public void MapEndpoint(IEndpointRouteBuilder app)
    {
        app.MapPost("api/v{version:apiVersion}/delete-role",
            async (Request request, ISender sender, CancellationToken cancellationToken) =>
            {
                var command = new DeleteRoleCommand(request.RoleId);
                var result = await sender.Send(command, cancellationToken);

                return result.MatchWithValue(
                    id => Results.Ok(id),
                    errors => CustomResults.Problem(result));
            })
            .RequireAuthorization()
            .WithName(nameof(DeleteRole))
            .WithTags(Tags.UserRole)
            .Produces<MessageClass>()
            .ProducesProblem(StatusCodes.Status400BadRequest)
            .ProducesProblem(StatusCodes.Status500InternalServerError)
            .WithApiVersionSet(app.NewApiVersionSet().HasApiVersion(ApiVersions.V1).Build())
            .MapToApiVersion(ApiVersions.V1);
    }
}
