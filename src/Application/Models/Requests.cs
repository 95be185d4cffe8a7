/*
 * Request bodies for changing, recovering and resetting passwords, plus a holder of DevExtreme
 * load options that is never null by default.
 */
using DevExtreme.AspNet.Data;

namespace Application.Models;

public sealed record ChangePasswordRequest(string CurrentPassword, string NewPassword);

public sealed record PasswordRecoverRequest(string Email);

public sealed record ResetPasswordRequest(string VerificationToken, string NewPassword, string ConfirmPassword);

public sealed class UserLoadoptionDto
{
    public DataSourceLoadOptionsBase LoadOptions { get; set; } = new();
}
