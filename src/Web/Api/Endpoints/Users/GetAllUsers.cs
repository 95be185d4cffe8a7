/*
 * Maps a versioned, authorized POST route that turns DevExtreme load options into a paged
 * GetAllUserQuery, sends it through MediatR, then runs DataSourceLoader over the returned page.
 * Paging happens in the query and the remaining options in memory, so Skip must be cleared before
 * loading.
 */
using MediatR;
using Application.Handlers.Queries.Users.GetById;
using Web.Api.Extensions;
using DevExtreme.AspNet.Data;
using Microsoft.AspNetCore.Mvc;
using Application.Handlers.Queries.Users.GetAllUser;
using Application.Models;

namespace Web.Api.Endpoints.Users;
 
internal sealed class GetAllUsers : IEndpoint
{
    public void MapEndpoint(IEndpointRouteBuilder app) 
        => app.MapPost("api/v{version:apiVersion}/users/get-all-users", async ([FromBody]UserLoadoptionDto loadOptions, ISender sender, CancellationToken cancellationToken) =>
        {
            
            // Skip is converted to a one-based page with integer division: Skip 40 and Take 20
            // give page 3, and Skip 45 also gives page 3. Take 0 falls back to page 1 with
            // PageSize 0.
            var query = new GetAllUserQuery
            {
                PageNumber = loadOptions.LoadOptions.Take > 0 ? loadOptions.LoadOptions.Skip / loadOptions.LoadOptions.Take + 1 : 1,
                PageSize = loadOptions.LoadOptions.Take
            };
            var result = await sender.Send(query, cancellationToken);
            // Without this reset, DataSourceLoader.Load would skip the same rows again inside the
            // single page it receives.
            loadOptions.LoadOptions.Skip = 0; // the query has already skipped to the page
            return result.MatchWithValue(
                data => Results.Ok(DataSourceLoader.Load(data.Data, loadOptions.LoadOptions)),
                _ => Application.Abstractions.ExceptionHandlers.CustomResults.Problem(result));
        })
        .WithName("GetAllUsers")
        .WithTags(Tags.Users)
        .Produces(StatusCodes.Status200OK)
        .ProducesProblem(StatusCodes.Status400BadRequest)
        .ProducesProblem(StatusCodes.Status500InternalServerError)
        .RequireAuthorization()
        .WithApiVersionSet(app.NewApiVersionSet()
       .HasApiVersion(ApiVersions.V1)
       .Build())
        .MapToApiVersion(ApiVersions.V1);
    
    
}
