/*
 * Handles the profile-update command and returns failures as ErrorOr errors rather than throwing.
 * It checks that a user with the command's email exists, builds a User from the email, names and
 * fixed account flags, passes it to the repository update and persists through the unit of work. A
 * missing email gives a not-found error, and any exception is logged and turned into a database
 * error. The second method works inside an explicit transaction: it begins one, rejects an email
 * that already has user details, then saves and commits, or rolls back and rethrows.
 */
using Application.Abstractions.Authentication;
using Application.Abstractions.Authentication.Custom;
using Application.Abstractions.Data;
using Application.Abstractions.EntityRepositories.Users;
using Application.Abstractions.Messaging;
using Application.Handlers.Commands.Users.Register;
using Application.Helper;
using Domain.Application.Entities.Users;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.Logging;
using MediatR;
using Microsoft.AspNetCore.Identity;
using Microsoft.Extensions.DependencyInjection;
using System;
using System.Threading.Tasks;
using SharedKernel;

namespace Application.Handlers.Commands.Users.UpdateUserProfile;

internal sealed class UpdateUserProfileCommandHandler(
        IUserRespository _iUserRespository,
        IUnitOfWork unitOfWork,
        IPasswordHasher passwordHasher,
        ILogger<UpdateUserProfileCommandHandler> logger,
        IDateTimeProvider iDateTimeProvider,
        IConfiguration configuration)
    : ICommandHandler<UpdateUserProfileCommand, Response<User>>
{
    readonly IUserRespository _userRespository = _iUserRespository;
    readonly ILogger<UpdateUserProfileCommandHandler> _logger = logger;
    readonly IDateTimeProvider _iDateTimeProvider = iDateTimeProvider;
    readonly IConfiguration _iconfiguration = configuration;
    readonly IUnitOfWork _unitOfWork = unitOfWork;
    private readonly IPasswordHasher _passwordHasher = passwordHasher;

    public async Task<ErrorOr.ErrorOr<Response<User>>> Handle(UpdateUserProfileCommand command, CancellationToken cancellationToken)
    {
        try
        {
            // Only existence is checked here; no stored record is loaded, so the entity passed to
            // UpdateAsync below is built entirely from command values and fixed defaults.
            bool existingUserEntity = await _userRespository.GetAnyByUserEmailAsync(command.Email, cancellationToken);
            if (!existingUserEntity)
            {
                // Returns before any write, with a not-found error keyed by the email.
                return Errors.Common.NotFound("User", command.Email);
            }

            //save the Identity user in the tbl_users table
            var user = new User()
            {
                Email = command.Email,
                NormalizedEmail = command.Email.ToUpperInvariant(),
                UserName = command.Email,
                NormalizedUserName = command.Email.ToUpperInvariant(),
                FirstName = command.FirstName,
                LastName = command.LastName,
                CreatedAt = _iDateTimeProvider.UtcNow,
                VerificationToken = Guid.NewGuid().ToString(),
                EmailConfirmed = true,
                PhoneNumberConfirmed = true,
                PasswordExpired = false,
                IsDeleted = false,
                IsLocked = false,
                Verified = DateTime.Now,
                UserNameChangeLimit = 10,
                MustChangePassword = true
            };

            await _userRespository.UpdateAsync(user, cancellationToken);

            //save user
            await _unitOfWork.PersistChangesAsync(cancellationToken: cancellationToken);

            // Success is reported only after both the repository update and the unit-of-work
            // persist complete without throwing.
            _logger.LogInformation("User account updated successfully.");
            return new Response<User>{Data = user, Message = "User account updated successfully.", 
                Succeeded = true};
        }
        catch (Exception e)
        {
            // Any exception from the lookup, update or persist ends up here; the email is logged
            // as a structured property and the full exception text becomes the error reason.
            _logger.LogCritical(e, "Error creating user account. {@email}", command.Email);
            return SharedKernel.Errors.Infrastructure.DatabaseError(description: "Failed to process request" +
                $" {command.Email}", reason: e.ToString());
        }
    }
    
    public async Task<string> RegisterUserAsync(
        string email,
        string firstName,
        string lastName,
        CancellationToken cancellationToken = default)
    {
        try
        {

            // The transaction opens before the existence check, so the check and the save share
            // it, and every exit must reach either commit or rollback.
            await _unitOfWork.BeginTransactionAsync(cancellationToken);
            
            //check if the user exist in the tbl_users by checking the userRepository on email
            var existingUserEntity = await _userRespository.GetUserDetailsByEmailAsync(email,
                cancellationToken);

            if (existingUserEntity != null)
            {
                // Throwing inside the try sends control through the catch below, which rolls back
                // the open transaction before the exception reaches the caller.
                throw new InvalidOperationException("User with email " + email + " already exists");
            }

            //save user
            await _unitOfWork.SaveChangesAsync(cancellationToken);

            // Commit transaction if save is successful
             await _unitOfWork.CommitTransactionsAsync(cancellationToken);
            _logger.LogInformation("User registered successfully with email {Email}", email);

            return null;
        }
        catch (Exception ex)
        {
            // Rolls back, then uses a bare throw so the caller receives the original exception
            // with its stack trace.
            await _unitOfWork.RollbackTransactionAsync(cancellationToken);
            throw;
        }
    }
}
