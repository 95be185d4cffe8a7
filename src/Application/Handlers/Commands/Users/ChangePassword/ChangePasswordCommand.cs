using Application.Abstractions.Messaging;
using Serilog;
using SharedKernel;

namespace Application.Handlers.Commands.Users.ChangePassword
{
    /// <summary>
    /// Command to change a user's password.
    /// Carries only the current and new passwords; the user to change is not part of the command.
    /// </summary>
    /// <param name="CurrentPassword">The current password of the user.</param>
    /// <param name="NewPassword">The new password to be set.</param>
    public sealed record ChangePasswordCommand(
        string CurrentPassword,
        string NewPassword
        ) : ICommand<MessageClass>;
}
