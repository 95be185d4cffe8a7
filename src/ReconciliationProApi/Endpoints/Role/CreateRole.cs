/*
 * Exposes a POST route that creates a role. The JSON body binds to Request, and its role name is
 * wrapped in a CreateRoleCommand and sent through MediatR. The handler's result becomes either a
 * 200 carrying the returned value or a problem response.
 */
using Application.Abstractions.ExceptionHandlers;
using Application.Handlers.Commands.Roles.CreateRole;
using MediatR;
using SharedKernel;
using Web.Api.Endpoints;
using Web.Api.Extensions;

namespace ReconciliationProApi.Endpoints.Role;
internal sealed class CreateRole : IEndpoint
{
    public sealed record Request(string RoleName);

    public void MapEndpoint(IEndpointRouteBuilder app)
    {
        app.MapPost("api/v{version:apiVersion}/create-role",
            async (Request request, ISender sender, CancellationToken cancellationToken) =>
            {
                var command = new CreateRoleCommand(request.RoleName);
                var result = await sender.Send(command, cancellationToken);

                // On success the handler's value is returned unchanged. On failure the whole
                // result, not the errors argument, is handed to CustomResults.Problem.
                return result.MatchWithValue(
                    id => Results.Ok(id),
                    errors => CustomResults.Problem(result));
            })
            .WithName(nameof(CreateRole))
            .WithTags(Tags.UserRole)
            .Produces<MessageClass>()
            .ProducesProblem(StatusCodes.Status400BadRequest)
            .ProducesProblem(StatusCodes.Status500InternalServerError)
            .WithApiVersionSet(app.NewApiVersionSet().HasApiVersion(ApiVersions.V1).Build())
            .MapToApiVersion(ApiVersions.V1);
    }

}
