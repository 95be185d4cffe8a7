/*
 * Exposes a versioned, authorized GET route that returns the permissions for the user id given in
 * the query string. It builds a permission query, sends it through MediatR and maps the outcome to
 * a 200 or a problem response.
 */
using Application.Handlers.Queries.Permission;
using MediatR;
using Microsoft.AspNetCore.Mvc;
using Web.Api.Endpoints;
using Web.Api.Extensions;
using Web.Api.Infrastructure;

namespace ReconciliationProApi.Endpoints.Auth;

public class GetPermissions : IEndpoint
{
    public void MapEndpoint(IEndpointRouteBuilder app)
    {
        app.MapGet("api/v{version:apiVersion}/users/get-user-permissions", async ([FromQuery] string userId, ISender sender, CancellationToken cancellationToken) =>
        {
            // The query is filled through an object initializer, so a missing userId reaches the
            // handler as null.
            var query = new GetPermissionQuery { UserId = userId };
            var result = await sender.Send(query, cancellationToken);
            // Unlike the role lookup, this returns the whole success value as the 200 body rather
            // than unwrapping a Data property.
            return result.MatchWithValue(
               id => Microsoft.AspNetCore.Http.Results.Ok(id),
               errors => Application.Abstractions.ExceptionHandlers.CustomResults.Problem(result));
        })
              .WithName("GetUserPermissions")
              .RequireAuthorization()
              .WithTags("UserAuth")
              .Produces(StatusCodes.Status200OK)
              .ProducesProblem(StatusCodes.Status400BadRequest)
              .ProducesProblem(StatusCodes.Status500InternalServerError)
              .WithApiVersionSet(app.NewApiVersionSet().HasApiVersion(new Asp.Versioning.ApiVersion(ApiVersions.V1)).Build())
              .MapToApiVersion(ApiVersions.V1);
    }
}
