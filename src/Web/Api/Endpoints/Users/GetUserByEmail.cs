/*
 * Exposes a single user lookup by e-mail over HTTP; the route requires an authenticated caller.
 */
using MediatR;
using Application.Handlers.Queries.Users.GetByEmail;
using Web.Api.Extensions;

namespace Web.Api.Endpoints.Users;

internal sealed class GetUserByEmail : IEndpoint
{
    public void MapEndpoint(IEndpointRouteBuilder app)
        => app.MapGet("api/v{version:apiVersion}/users/get-user-by-email", async (string email, ISender sender, CancellationToken cancellationToken) =>
        {
            var result = await sender.Send(new GetUserByEmailQuery(email), cancellationToken);
            // A found user becomes a 200 response; the handler's errors become a problem response.
            return result.MatchWithValue(
                user => Results.Ok(user),
                _ => Application.Abstractions.ExceptionHandlers.CustomResults.Problem(result));
        })
        .WithName("GetUserByEmail")
        .WithTags(Tags.Users)
        .Produces<UserResponse>(StatusCodes.Status200OK)
        .ProducesProblem(StatusCodes.Status400BadRequest)
        .ProducesProblem(StatusCodes.Status500InternalServerError)
        .RequireAuthorization()
        .WithApiVersionSet(app.NewApiVersionSet()
       .HasApiVersion(ApiVersions.V1)
       .Build())
        .MapToApiVersion(ApiVersions.V1);
}
