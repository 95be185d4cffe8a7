/*
 * Exposes the list of all application users over HTTP by sending a query through MediatR.
 */
using MediatR;
using Application.Handlers.Queries.Users.GetAllUser;
using Application.Models.UserDto;
using Web.Api.Extensions;

namespace Web.Api.Endpoints.Users;

internal sealed class GetAllAppUsers : IEndpoint
{
    public void MapEndpoint(IEndpointRouteBuilder app)
        => app.MapPost("api/v{version:apiVersion}/users/get-all-app-users", async (ISender sender, CancellationToken cancellationToken) =>
        {
            var result = await sender.Send(new GetAllAppUserQuery(), cancellationToken);
            // The user list becomes a 200 response; any error becomes a problem response.
            return result.MatchWithValue(
                data => Results.Ok(data),
                _ => Application.Abstractions.ExceptionHandlers.CustomResults.Problem(result));
        })
        .WithName("GetAllAppUsers")
        .WithTags(Tags.Users)
        .Produces<List<ApplicationUserDto>>(StatusCodes.Status200OK)
        .ProducesProblem(StatusCodes.Status400BadRequest)
        .ProducesProblem(StatusCodes.Status500InternalServerError)
        .WithApiVersionSet(app.NewApiVersionSet()
       .HasApiVersion(ApiVersions.V1)
       .Build())
        .MapToApiVersion(ApiVersions.V1);
}
