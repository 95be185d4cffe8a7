/*
 * Wraps a handler's data with a success flag and message; the constructor or the initializers can
 * fill it.
 */
namespace Application.Helper;

public class Response<T>
{
    public Response()
    {
    }

    public Response(T data, bool succeeded, string? message)
    {
        Data = data;
        Succeeded = succeeded;
        Message = message;
    }

    public T? Data { get; set; }

    public bool Succeeded { get; set; }

    public string? Message { get; set; }
}
