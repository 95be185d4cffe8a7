/*
 * Changes the signed-in user's password. The email comes from the current user context rather than
 * the command, and the user is loaded by that email. The current password is verified against the
 * stored hash, then the new password is hashed and stored with a reset time before saving. A
 * missing email, an unknown user and a wrong current password each return a validation error. Any
 * exception is logged and turned into a generic Unexpected error.
 */
using System;
using System.Threading.Tasks;
using Application.Abstractions.EntityRepositories.Users;
using Application.Abstractions.Messaging;
using Domain.Application.Entities.Users;
using ErrorOr;
using Microsoft.Extensions.Logging;
using SharedKernel;
using Microsoft.AspNetCore.Identity;
using Application.Abstractions.Authentication.Custom;
using Application.Abstractions.Data;


namespace Application.Handlers.Commands.Users.ChangePassword;

internal sealed class ChangePasswordCommandHandler
    : ICommandHandler<ChangePasswordCommand, MessageClass>
{

    private readonly ILogger<ChangePasswordCommandHandler> _logger;
    private readonly IUserRespository _userRepository;
    private readonly IPasswordHasher _passwordHasher;
    private readonly IUnitOfWork _unitOfWork;
    private readonly IUserContext _userContext;

    public ChangePasswordCommandHandler(ILogger<ChangePasswordCommandHandler> _logger, IUserRespository _userRepository, IPasswordHasher _passwordHasher, IUnitOfWork _unitOfWork, IUserContext _userContext)
    {
        this._logger = _logger;
        this._userRepository = _userRepository;
        this._passwordHasher = _passwordHasher;
        this._unitOfWork = _unitOfWork;
        this._userContext = _userContext;
    }

    public async Task<ErrorOr<MessageClass>> Handle(ChangePasswordCommand command, CancellationToken cancellationToken)
    {
        try
        {
            // Null here means the user context supplies no email, so no user lookup is attempted.
            string? email = _userContext.Email;

            if (email is null)
            {
                return Errors.Common.Validation(string.Empty, "User email not found in context.");
            }
            var user = await _userRepository.GetByEmailAsync(email);

            if (user is null)
                return Errors.Common.Validation(String.Empty, $"No user found for the provided email.");



            var verifyPassword = _passwordHasher.VerifyPassword(user, command.CurrentPassword);
            if (!verifyPassword)
            {
                return Errors.Common.Validation("CurrentPassword", "The current password is incorrect.");
            }

            // The hash is computed before the UserName check, so it is produced even on the path
            // that stores nothing.
            var passwordHash = _passwordHasher
                .HashPassword(user, command.NewPassword);

            // A user with an empty or null UserName gets a StatusId -1 message instead of an
            // error, and neither PasswordHash nor PasswordReset is changed or saved.
            if (!string.IsNullOrEmpty(user.UserName))
            {
                // DateTime.Now records local server time, not UTC.
                user.PasswordReset = DateTime.Now;
                user.PasswordHash = passwordHash;
                // Passing default means this save does not observe the request's cancellation
                // token.
                await _unitOfWork.SaveChangesAsync(default);
                return new MessageClass { Message = "Password changed successfully.", StatusId = 1 };
            }
            else
            {
                return new MessageClass { Message = "Password change unsuccessful, please try again", StatusId = -1 };
            }
        }

        catch (Exception ex)
        {
            _logger.LogError(ex, "Unexpected error occurred while changing password for user with email: {Email}", _userContext.Email);
            // Only a fixed message goes back to the caller; the exception details stay in the log.
            return Error.Unexpected("ChangePassword", "An unexpected error occurred while changing the password.");
        }
    }

}
