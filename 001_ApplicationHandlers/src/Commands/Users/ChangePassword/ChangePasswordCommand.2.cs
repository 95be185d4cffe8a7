using Application.Abstractions.Messaging;
using ErrorOr;
using SharedKernel;

namespace Application.Handlers.Commands.Users.ChangePassword
{
    /// <summary>
    /// Command to change a user's password.
    /// </summary>
    /// <param name="CurrentPassword">The current password of the user.</param>
    /// <param name="NewPassword">The new password to be set.</param>

    public sealed record ChangePasswordCommand(
    string? CurrentPassword,
    string? NewPassword) : ICommand<MessageClass>;
}
