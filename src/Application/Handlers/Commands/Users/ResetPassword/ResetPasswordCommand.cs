/*
 * Resets a user's password from a verification token. The handler looks the user up by token and
 * hashes the new password. It writes the hash only when the user has a user name and no Verified
 * timestamp, and it stamps Verified so the same token can't reset twice. A missing user gives a
 * validation error. A used token or an empty user name comes back as an explanatory string inside
 * a successful result. Any exception is logged and returned as an unexpected error.
 */
using Application.Abstractions.Authentication.Custom;
using Application.Abstractions.Data;
using Application.Abstractions.EntityRepositories.Users;
using Application.Abstractions.Messaging;
using ErrorOr;
using Microsoft.Extensions.Logging;
using SharedKernel;

namespace Application.Handlers.Commands.Users.ResetPassword;
/// <summary>
/// Command to initiate a password reset for a user identified by their verification token.
/// </summary>
public sealed record ResetPasswordCommand(string VerificationToken, string NewPassword, string ConfirmPassword) : ICommand<string>
{

}

internal sealed class ResetPasswordCommandHandler : ICommandHandler<ResetPasswordCommand, string>
{
    private readonly ILogger<ResetPasswordCommandHandler> _logger;
    private readonly IUserRespository _userRepository;
    private readonly IPasswordHasher _passwordHasher;
    private readonly IUnitOfWork _unitOfWork;

    public ResetPasswordCommandHandler(ILogger<ResetPasswordCommandHandler> _logger, IUserRespository _userRepository, IPasswordHasher _passwordHasher, IUnitOfWork _unitOfWork)
    {
        this._logger = _logger;
        this._userRepository = _userRepository;
        this._passwordHasher = _passwordHasher;
        this._unitOfWork = _unitOfWork;
    }

    public async Task<ErrorOr<string>> Handle(ResetPasswordCommand command, CancellationToken cancellationToken)
    {
        try
        {
            // The token is the only lookup key, and the handler does no other identity check
            // before changing the password.
            var user = await _userRepository.GetByVerificationTokenAsync(command.VerificationToken, cancellationToken);

            if (user is null)
            {
                _logger.LogWarning("No user found for the provided token.");
                // This is returned as an ErrorOr validation error tied to the VerificationToken
                // field, unlike the later failure cases, which return plain strings as success
                // values.
                return Errors.Common.Validation("VerificationToken", "No user found for the provided token.");
            }

            // The hasher takes the user entity as well as the password, so it needs the looked-up
            // user. It runs before the branch, even on paths that never use the hash.
            var hashedPassword = _passwordHasher.HashPassword(user, command.NewPassword);

            // A recovery request clears Verified and this reset sets it, so a token resets once.
            if (!string.IsNullOrEmpty(user.UserName) && user.Verified is null)
            {
                // This uses local time, not UTC. Setting it sends a second reset with the same
                // token to the next branch.
                user.Verified = DateTime.Now;
                user.PasswordHash = hashedPassword;
                user.MustChangePassword = false;

                // The three user changes are persisted together by this single save. If the save
                // throws, the catch below turns the failure into an unexpected error.
                await _unitOfWork.SaveChangesAsync(cancellationToken);
                return "Password reset successfully.";
            }
            else if (!string.IsNullOrEmpty(user.UserName))
            {
                return "Password reset unsuccessful, password reset previously, please make another request!";

            }
            else
            {
                return "Password reset unsuccessful, please try again.";
            }
        }
        catch (Exception ex)
        {
            _logger.LogError(ex,
                "Unexpected error occurred while processing reset password command.");
            return Error.Unexpected("ResetPassword", "An unexpected error occurred while processing your request. Please try again later.");
        }
    }
}
