/*
 * Logs any unhandled exception and writes a fixed 500 problem body; no exception detail goes to
 * the client.
 */
using Microsoft.AspNetCore.Diagnostics;
using Microsoft.AspNetCore.Mvc;

namespace Web.Api.Infrastructure;

/// <summary>
/// Answers an unhandled exception with a 500 problem response.
/// </summary>
internal sealed class GlobalExceptionHandler(ILogger<GlobalExceptionHandler> logger) : IExceptionHandler
{
    public async ValueTask<bool> TryHandleAsync(HttpContext httpContext, Exception exception, CancellationToken cancellationToken)
    {
        logger.LogError(exception, "Unhandled exception occurred");

        // The status is set before the body is written, because headers cannot change after the
        // response starts.
        httpContext.Response.StatusCode = StatusCodes.Status500InternalServerError;
        await httpContext.Response.WriteAsJsonAsync(new ProblemDetails
        {
            Status = StatusCodes.Status500InternalServerError,
            Title = "Server failure"
        }, cancellationToken);

        // Returning true marks the exception as handled, so no later handler runs.
        return true;
    }
}
