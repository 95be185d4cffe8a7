using ErrorOr;

namespace SharedKernel.Errors;

public static class Infrastructure
{
    /// <summary>
    /// The reason (often the exception text) is kept in the error's metadata, not in its description.
    /// </summary>
    public static Error DatabaseError(string description, string reason) =>
        Error.Failure("Database.Error", description, new Dictionary<string, object> { ["reason"] = reason });
}
