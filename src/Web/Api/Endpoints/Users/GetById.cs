/*
 * Maps a versioned, authorized GET route that reads userId from the query string, sends a
 * GetUserByIdQuery through MediatR and returns either 200 OK with the handler's value or a problem
 * response.
 */
using MediatR;
using Application.Handlers.Queries.Users.GetById;
using Web.Api.Extensions;

namespace Web.Api.Endpoints.Users;
 
internal sealed class GetById : IEndpoint
{
    public void MapEndpoint(IEndpointRouteBuilder app) 
        => app.MapGet("api/v{version:apiVersion}/users/get-user-by-userId", async (Guid userId, ISender sender, CancellationToken cancellationToken) =>
        {
            var query = new GetUserByIdQuery(userId);
            var result = await sender.Send(query, cancellationToken);
            return result.MatchWithValue(
                id => Results.Ok(id),
                _ => Application.Abstractions.ExceptionHandlers.CustomResults.Problem(result));
        })
        .WithName("GetUserById")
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
