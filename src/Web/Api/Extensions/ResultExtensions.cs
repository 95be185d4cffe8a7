/*
 * Turns ErrorOr results into HTTP results for minimal API endpoints.
 */
using Application.Abstractions.ExceptionHandlers;
using ErrorOr;

namespace Web.Api.Extensions;

public static class ResultExtensions
{
    /// <summary>
    /// Calls exactly one of the two callbacks: failure gets the error list, success gets the value.
    /// </summary>
    public static IResult MatchWithValue<T>(this ErrorOr<T> result, Func<T, IResult> success, Func<List<Error>, IResult> failure) =>
        result.IsError ? failure(result.Errors) : success(result.Value);

    public static IResult Problem<T>(this ErrorOr<T> result) => CustomResults.Problem(result);
}
