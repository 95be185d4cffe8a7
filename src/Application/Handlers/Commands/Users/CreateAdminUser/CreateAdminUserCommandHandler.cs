/*
 * Creates an admin or report user from a CreateAdminUserCommand and emails the new login details
 * to the user's address. It first returns a conflict if the email or the username is already
 * taken. It then builds a User whose last name and phone suffix depend on TypeId, hashes a random
 * initial password and saves the user. The email, with the plain password in it, is sent only
 * after the save, so a failed send still leaves the user stored while the caller gets an error.
 * Every exception in Handle is logged and returned as a database error rather than thrown.
 */
using Application.Emailrequest;
using Application.Abstractions.Messaging;
using ErrorOr;
using SharedKernel;
using Serilog;
using Application.Helper;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.Logging;
using Microsoft.Extensions.Options;
using Application.Abstractions.Data;
using Domain.Application.Entities.Users;
using Application.Abstractions.EntityRepositories.Users;
using Domain.Enums;
using Application.Abstractions.Authentication.Custom;
using Microsoft.AspNetCore.Identity;
using System.Security.Cryptography;

namespace Application.Handlers.Commands.Users.CreateAdminUser
{
    internal sealed class CreateAdminUserCommandHandler(
        IUserRespository _iUserRespository,
        IUnitOfWork unitOfWork,
        IPasswordHasher passwordHasher,
        ILogger<CreateAdminUserCommandHandler> logger,
        IDateTimeProvider iDateTimeProvider,
        IOptions<AppSettings> _appSettings,
        IEmailAddressService _emailAddressService
        )
        : ICommandHandler<CreateAdminUserCommand, MessageClass>
    {
        private readonly ILogger<CreateAdminUserCommandHandler> _logger = logger;
        private readonly IDateTimeProvider _iDateTimeProvider = iDateTimeProvider;
        private readonly AppSettings appSettings = _appSettings.Value;
        private readonly IUnitOfWork _unitOfWork = unitOfWork;
        private readonly IPasswordHasher _passwordHasher = passwordHasher;
        private readonly IUserRespository _iUserRespository = _iUserRespository;
        private readonly IEmailAddressService _emailAddressService = _emailAddressService;


        public async Task<ErrorOr<MessageClass>> Handle(
            CreateAdminUserCommand command
            , CancellationToken cancellationToken)
        {
            try
            {

                // The email check runs first, so a request that clashes on both email and username
                // reports only the email conflict.
                bool userExists = await _iUserRespository.GetAnyByUserEmailAsync(
                    command.Email, cancellationToken);

                if (userExists)
                {
                    _logger.LogWarning("User with email {Email} already exists", command.Email);
                    return Errors.Common.Conflict("User", $"User with email {command.Email} already exists");
                }

                bool userExistsByUserName = await _iUserRespository.GetAnyByUserNameAsync(
                   command.UserName, cancellationToken);

                if (userExistsByUserName)
                {
                    _logger.LogWarning("User with username {UserName} already exists", command.UserName);
                    return Errors.Common.Conflict("User", $"User with username {command.UserName} already exists");
                }

                // Only "2" maps to BIRAD. Every other value, including "6", maps to BIRRP, so the
                // validator is what keeps unexpected TypeIds out.
                RolesDto role = command.TypeId == "2" ? RolesDto.BIRAD : RolesDto.BIRRP;


                if (string.IsNullOrEmpty(role.ToString()))
                {
                    throw new InvalidOperationException("Role name cannot be null or empty.");
                }


                // A null username becomes empty, and a name longer than 50 characters is cut to
                // its first 50. For example, a 60-character name keeps characters 0–49. The
                // uniqueness check above used the uncut name, so two long names sharing a
                // 50-character prefix both pass it.
                var username = (command.UserName ?? string.Empty).Length > 50
                       ? (command.UserName ?? string.Empty).Substring(0, 50)
                       : (command.UserName ?? string.Empty);

                // The account starts confirmed, verified, unlocked and flagged to change its
                // password. The phone number gets a type suffix, so "0800" with TypeId "2" is
                // stored as "0800fenlarex".
                var adminUser = new User()
                {
                    Email = command.Email,
                    NormalizedEmail = command.Email.ToUpperInvariant(),
                    UserName = username,
                    NormalizedUserName = username.ToUpperInvariant(),
                    FirstName = command.FirstName,
                    LastName = command.TypeId == "2" ? "(FENLAREX Admin)" : "(FENLAREX Report User)",
                    OtherNames = null,
                    EmailConfirmed = true,
                    PhoneNumber = command.PhoneNumber + (command.TypeId == "2" ? "fenlarex" : "report"),
                    PhoneNumberConfirmed = true,
                    PasswordExpired = false,
                    IsDeleted = false,
                    IsLocked = false,
                    CreatedAt = _iDateTimeProvider.UtcNow,
                    CreatedBy = "System",
                    Verified = _iDateTimeProvider.UtcNow,
                    VerificationToken = Guid.NewGuid().ToString(),
                    UserNameChangeLimit = 10,
                    MustChangePassword = true,
                    ProfilePicture = null,
                };

                // The plain password is kept in a local so it can be hashed here and also sent in
                // the welcome email below.
                string pwd = GenerateInitialPassword();


                // The hasher receives the fully built user, so every field it might read is
                // already set.
                adminUser.PasswordHash = _passwordHasher.HashPassword(adminUser, pwd);


                await _iUserRespository.AddAsync(adminUser, null, cancellationToken);


                await _unitOfWork.SaveChangesAsync();


                // The mail gives the email address, not UserName, as the login name.
                string body = $"Welcome {adminUser.FirstName},\nYour Login Username is {adminUser.Email},\nPassword is {pwd}";


                await _emailAddressService.SendAsync(adminUser.Email, $"SelfSerivice Admin Credentials", body);


                _logger.LogInformation("Admin user created successfully. ID: {Id}", adminUser.Id);

                // On success, the created User entity itself is returned as Data, with StatusId 1.
                return new MessageClass()
                {
                    Data = adminUser,
                    Message = "Admin user created successfully",
                    StatusId = 1
                };
            }
            catch (Exception ex)
            {
                // This catch-all also turns cancellation into a DatabaseError that carries the
                // full exception text.
                _logger.LogCritical(ex, "Error creating admin user. {@email}", command.Email);
                return Errors.Infrastructure.DatabaseError(
                    $"Failed to create admin user {command.Email}: {ex.Message}",
                    ex.ToString());
            }
        }

        /// <summary>
        /// Builds a 16-character password from four cryptographically random characters of each
        /// class: uppercase, lowercase, digits and symbols. The letter and digit sets leave out I,
        /// O, l, 0 and 1.
        /// </summary>
        private static string GenerateInitialPassword()
        {
            char[] chars = string.Concat(
                RandomNumberGenerator.GetString("ABCDEFGHJKLMNPQRSTUVWXYZ", 4),
                RandomNumberGenerator.GetString("abcdefghijkmnopqrstuvwxyz", 4),
                RandomNumberGenerator.GetString("23456789", 4),
                RandomNumberGenerator.GetString("!@#$%^&*?", 4)).ToCharArray();
            // Without the shuffle, every password would start with four uppercase letters and end
            // with four symbols.
            RandomNumberGenerator.Shuffle<char>(chars);
            return new string(chars);
        }
      
    }
}
