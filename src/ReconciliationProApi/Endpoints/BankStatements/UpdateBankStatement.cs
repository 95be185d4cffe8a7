/*
 * Maps a versioned POST endpoint that binds an UpdateBankStatementCommand from the JSON request
 * body, sends it through MediatR and returns the handler's result in a 200 response.
 */
using Application.Handlers.Commands.BankStatements;
using Asp.Versioning;
using MediatR;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Routing;
using Web.Api.Endpoints;

namespace ReconciliationProApi.Endpoints.BankStatements;
internal sealed class UpdateBankStatement : IEndpoint
{
    public void MapEndpoint(IEndpointRouteBuilder app)
    {
        var versionSet = app.NewApiVersionSet().HasApiVersion(
            new ApiVersion(ApiVersions.V1)).Build();

        app.MapPost("/api/v{version:apiVersion}/BankStatement/Update-Bank Statement",
                async (UpdateBankStatementCommand command, ISender sender, CancellationToken cancellationToken) =>
                {
                    // An exception from the handler is not caught here, so it propagates to the
                    // request pipeline instead of becoming a 200.
                    var result = await sender.Send(command, cancellationToken);
                    return Results.Ok(result);
                }).WithName("UpdateBankStatement")
            .WithTags("BankStatements")
            .Produces(StatusCodes.Status200OK)
            .ProducesProblem(StatusCodes.Status400BadRequest)
            .ProducesProblem(StatusCodes.Status500InternalServerError)
            .WithApiVersionSet(versionSet)
            .MapToApiVersion(ApiVersions.V1);
    }
}
