/*
 * Returns every role through an authenticated POST route that takes no body. It sends a
 * parameterless GetAllRoleQuery through MediatR and unwraps the result.
 */
using Application.Abstractions.ExceptionHandlers;
using Application.Handlers.Queries.Users.GetRole;
using MediatR;
using Microsoft.AspNetCore.Identity;
using Web.Api.Endpoints;
using Web.Api.Extensions;

namespace ReconciliationProApi.Endpoints.Role;
internal sealed class GetAllRoles : IEndpoint
{
    public void MapEndpoint(IEndpointRouteBuilder app)
    {
        app.MapPost("api/v{version:apiVersion}/get-all-roles",
            async (ISender sender, CancellationToken cancellationToken) =>
            {
                var query = new GetAllRoleQuery();
                var result = await sender.Send(query, cancellationToken);

                return result.MatchWithValue(
                        data => Results.Ok(data.Data),
                        errors => CustomResults.Problem(result));
            })
            .RequireAuthorization()
            .WithName(nameof(GetAllRoles))
            .WithTags(Tags.UserRole)
            .Produces<IQueryable<IdentityRole>>()
            .ProducesProblem(StatusCodes.Status400BadRequest)
            .ProducesProblem(StatusCodes.Status500InternalServerError)
            .WithApiVersionSet(app.NewApiVersionSet().HasApiVersion(ApiVersions.V1).Build())
            .MapToApiVersion(ApiVersions.V1);
    }
}
