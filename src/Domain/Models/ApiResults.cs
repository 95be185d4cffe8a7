/*
 * Success envelope record; ApiResults.Success builds one with Succeeded set to true.
 */
namespace Domain.Models;

public sealed record ApiResult<T>(bool Succeeded, string Message, T Data);

public static class ApiResults
{
    public static ApiResult<T> Success<T>(T data, string message) => new(true, message, data);
}
