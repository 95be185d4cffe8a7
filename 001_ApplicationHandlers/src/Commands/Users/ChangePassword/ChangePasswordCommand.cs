using Application.Abstractions.Messaging;
using Serilog;
using SharedKernel;

namespace Application.Handlers.Commands.Users.ChangePassword
{
    /// <summary>
    /// Carries only the current and new passwords; the user to change is not part of the command.
    /// </summary>
    public sealed record ChangePasswordCommand(
        string CurrentPassword,
        string NewPassword
        ) : ICommand<MessageClass>;
}
