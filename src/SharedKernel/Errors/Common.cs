/*
 * Builds ErrorOr errors with consistent codes: the code is the given name followed by a suffix for
 * the kind of error.
 */
using ErrorOr;

namespace SharedKernel.Errors;

public static class Common
{
    public static Error NotFound(string name, string detail) =>
        Error.NotFound($"{name}.NotFound", $"{name} not found: {detail}");

    /// <summary>
    /// Unlike the others, the field is used as the code with no suffix added.
    /// </summary>
    public static Error Validation(string field, string description) =>
        Error.Validation(field, description);

    public static Error Unauthorized(string name, string description) =>
        Error.Unauthorized($"{name}.Unauthorized", description);

    public static Error Conflict(string name, string description) =>
        Error.Conflict($"{name}.Conflict", description);

    public static Error AccountLocked() =>
        Error.Unauthorized("User.AccountLocked", "The account is locked.");
}
