/*
 * Maps a versioned POST route that reads a PayerUtin from the request body, wraps it in a
 * GetPasswordCommand and sends it through MediatR. A success returns 200 OK with the handler's
 * value, and an error becomes a problem response built from the whole result.
 */
using MediatR;
using Application.Handlers.Commands.Users.GetPassword;
using Web.Api.Extensions;
 
namespace Web.Api.Endpoints.Users;
 
internal sealed class GenerateClientSecretKey : IEndpoint
{
    public void MapEndpoint(IEndpointRouteBuilder app) 
        => app.MapPost("api/v{version:apiVersion}/users/generate-client-secret-key", async (GetPasswordRequest request, ISender sender, CancellationToken cancellationToken) =>
        {
            var command = new GetPasswordCommand(request.PayerUtin);
            var result = await sender.Send(command,cancellationToken); 

            // The error branch ignores its error list and hands the full result to
            // CustomResults.Problem, so that method chooses the status code.
            return result.MatchWithValue(
                   id => Results.Ok(id),
                   _ => Application.Abstractions.ExceptionHandlers.CustomResults.Problem(result));
        })

        .WithTags(Tags.Users)
        .WithName("GenerateClientSecretKey")
        .Produces<SharedKernel.MessageClass>(StatusCodes.Status200OK)
        .ProducesProblem(StatusCodes.Status400BadRequest)
        .ProducesProblem(StatusCodes.Status500InternalServerError)
        .WithApiVersionSet(app.NewApiVersionSet().HasApiVersion(ApiVersions.V1).Build())
        .MapToApiVersion(ApiVersions.V1);
 
}
