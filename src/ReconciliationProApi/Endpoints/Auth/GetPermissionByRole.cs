/*
 * Exposes a versioned, authorized POST route that takes a role id from the query string and sends
 * a permission-by-role query through MediatR. A success becomes a 200 carrying the result's Data,
 * and a failure becomes a problem response.
 */
using Application.Abstractions.ExceptionHandlers;
using Application.Handlers.Queries.Users.GetPermisionByRole;
using MediatR;
using Microsoft.AspNetCore.Mvc;
using Web.Api.Endpoints;
using Web.Api.Extensions;
using Web.Api.Infrastructure;

namespace ReconciliationProApi.Endpoints.Auth;

internal sealed class GetPermissionByRole : IEndpoint
{
    public void MapEndpoint(IEndpointRouteBuilder app)
    {
        app.MapPost("api/v{version:apiVersion}/get-all-permissions", async ([FromQuery] string roleid, ISender sender, CancellationToken cancellationToken) =>
        {

            // The request's cancellation token is passed on, so an aborted call can stop the
            // handler.
            var result = await sender.Send(new GetPermisionByRoleQuery(roleid), cancellationToken);

            // Only the inner Data is written on success. On failure the whole result, not the
            // errors list, is handed to CustomResults.Problem.
            return result.MatchWithValue(
               data => Microsoft.AspNetCore.Http.Results.Ok(data.Data),
               errors => CustomResults.Problem(result));
        })
          .WithName("GetPermisionsByRole")
          .WithTags("UserAuth")
          .RequireAuthorization()
          .Produces(StatusCodes.Status200OK)
          .ProducesProblem(StatusCodes.Status400BadRequest)
          .ProducesProblem(StatusCodes.Status500InternalServerError)
          .WithApiVersionSet(app.NewApiVersionSet().HasApiVersion(new Asp.Versioning.ApiVersion(ApiVersions.V1)).Build())
             .MapToApiVersion(ApiVersions.V1);
    }
}
