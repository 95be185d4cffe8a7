/*
 * Turns a failed ErrorOr result into an HTTP problem-details response.
 */
using ErrorOr;
using Microsoft.AspNetCore.Http;

namespace Application.Abstractions.ExceptionHandlers;

public static class CustomResults
{
    /// <summary>
    /// A problem response whose status follows the first error's type and which lists every error.
    /// </summary>
    public static IResult Problem<T>(ErrorOr<T> result)
    {
        var first = result.FirstError;
        // Only the first error picks the status. A Validation error followed by a NotFound error
        // still gives 400, and Forbidden, Failure or Unexpected fall to 500.
        var statusCode = first.Type switch
        {
            ErrorType.Validation => StatusCodes.Status400BadRequest,
            ErrorType.Unauthorized => StatusCodes.Status401Unauthorized,
            ErrorType.NotFound => StatusCodes.Status404NotFound,
            ErrorType.Conflict => StatusCodes.Status409Conflict,
            _ => StatusCodes.Status500InternalServerError
        };

        // The first error supplies the title and detail and is listed again, with the rest, under
        // errors.
        return Results.Problem(
            statusCode: statusCode,
            title: first.Code,
            detail: first.Description,
            extensions: new Dictionary<string, object?>
            {
                ["errors"] = result.Errors.Select(e => new { e.Code, e.Description })
            });
    }
}
