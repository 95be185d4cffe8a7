/*
 * Authenticates a user by email and password and, on success, returns a MessageClass that wraps a
 * JWT, a refresh token, a user profile and the user's permissions. Handle validates the input,
 * loads the user through the repository, and rejects records that lack a password hash or user
 * name. It then signs in through PasswordSignInAsync and falls back to VerifyPassword when sign-in
 * fails for reasons other than lockout, a not-allowed account or a two-factor requirement. After
 * authentication the user must have at least one permission and one role, and the first role feeds
 * both the profile and the token. Failures come back as ErrorOr errors, and any exception is
 * caught and returned as a database error.
 */
using Application.Abstractions.Authentication.Custom;
using Application.Abstractions.Authorization;
using Application.Abstractions.EntityRepositories.Users;
using Application.Abstractions.Messaging;
using Domain.Application.Dtos;
using Domain.Models;
using ErrorOr;
using Microsoft.AspNetCore.Identity;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.Logging;
using SharedKernel;
using SharedKernel.Errors;

namespace Application.Handlers.Commands.Users.Login;

public sealed record LoginUserCommand(string Email, string Password, bool RememberMe = false) : ITransactional, ICommand<MessageClass>;

internal sealed class LoginUserCommandHandler(
    IUserRespository _iuserRespository,
    IJwtTokenProvider tokenProvider,
    IPermissionRepository permissionRepository,
    ILogger<LoginUserCommandHandler> _logger,
    IConfiguration _iconfiguration) : ICommandHandler<LoginUserCommand, MessageClass>
{
    private readonly IUserRespository _iuserRespository = _iuserRespository;
    private readonly IJwtTokenProvider _tokenProvider = tokenProvider;
    private readonly IPermissionRepository _iPermissionRepository = permissionRepository;
    private readonly ILogger<LoginUserCommandHandler> _logger = _logger;
    private readonly IConfiguration _iconfiguration = _iconfiguration;

    public async Task<ErrorOr<MessageClass>> Handle(LoginUserCommand command, CancellationToken cancellationToken)
    {
        try
        {
            // Validate the command
            if (string.IsNullOrWhiteSpace(command.Email))
            {
                _logger.LogWarning("Email cannot be empty for user login attempt.");
                return Common.Validation("Email", "Email cannot be empty");
            }
            if (string.IsNullOrWhiteSpace(command.Password))
            {
                _logger.LogWarning("Password cannot be empty for user {Email}.", command.Email);
                return Common.Validation("Password", "Password cannot be empty");
            }
            
            var user = await _iuserRespository.FindUserAsync(command.Email, cancellationToken);
            if (user == null)
            {
                _logger.LogWarning("User with email {Email} not found.", command.Email);
                return Common.NotFound("User", command.Email);
            }
            
            // A stored user without a password hash or user name is refused with Unauthorized
            // before any password check runs.
            if (string.IsNullOrWhiteSpace(user.PasswordHash))
            {
                _logger.LogWarning("User {Email} has an empty or null PasswordHash.", command.Email);
                return Common.Unauthorized("User", "User not recognized");
            }
            if (string.IsNullOrWhiteSpace(user.UserName))
            {
                _logger.LogWarning("User {Email} has an empty or null UserName.", command.Email);
                return Common.Unauthorized("User", "User not recognized. Invalid login attempt.");
            }

            bool useKeycloak = _iconfiguration["AppSettings:KeycloakEnabled"] != null 
                ? Convert.ToBoolean(_iconfiguration["AppSettings:KeycloakEnabled"])
                : false;
            
            var passwordValid = await _iuserRespository.CheckPasswordAsync(user, command.Password.Trim());
            
            _logger.LogInformation("Password validation result for {Email}: {Result}", user.Email, passwordValid);
            
            // The password is trimmed before it is checked, so an input of " secret " is compared
            // as "secret", both here and in the fallback check below.
            var result = await _iuserRespository.PasswordSignInAsync(user, command.Password.Trim(), command.RememberMe, false);

            // Lockout and the not-allowed or two-factor states return here, before the
            // VerifyPassword fallback, so that fallback never overrides these outcomes.
            if (result.IsLockedOut)
            {
                _logger.LogWarning("User {Email} is locked out.", command.Email);
                return Common.AccountLocked();
            }

            if (result.IsNotAllowed || result.RequiresTwoFactor)
            {
                _logger.LogWarning("User {Email} is not allowed to sign in.", command.Email);
                return Common.Unauthorized("User", "Invalid login attempt.");
            }
            
            // The fallback runs only when sign-in neither succeeded nor hit the states above, and
            // it replaces result, so the next check reads the fallback's outcome.
            if (!result.Succeeded)
            {
                result = _iuserRespository.VerifyPassword(user, command.Password.Trim());
            }

            if (!result.Succeeded)
            {
                return Common.Unauthorized("User", "Invalid login attempt.");
            }

            var permission = await _iPermissionRepository.GetPermissionsByUserIdAsync(user.Id);
            // Authentication alone is not enough: a user with a valid password but no permissions
            // gets NotFound and no token.
            if (!permission.Any())
            {
                _logger.LogWarning("User {Email} does not have any permissions assigned.", command.Email);
                return Common.NotFound("User", $"This user {command.Email} does not have any permisson. Kindly contact admin.");
            }
            
            // Retrieve the user's roles 
            var userRoles = await _iPermissionRepository.GetRolesForUserAsync(user.Id);
            // A count above zero means the First() calls below always find an element. Only the
            // first listed role goes into the profile and the token, so a user with several roles
            // is issued a token for whichever role comes first.
            if (userRoles == null || userRoles.Roles.Count == 0)
            {
                _logger.LogWarning("User {Email} does not have any roles assigned.", command.Email);
                return Common.NotFound("User", $"This user {command.Email} does not have any role assigned. Kindly contact admin.");
            }
            
            // Create the user profile 
            var userProfile = new UserProfile
            {
                Id = user.Id,
                IdentityId = user.IdentityId,
                Email = user.Email,
                FirstName = user.FirstName,
                LastName = user.LastName,
                ProfilePicture = user.ProfilePicture,
                RoleId = userRoles.Roles.First().Id,
                RoleName = userRoles.Roles.First().Name,
                MustChangePassword = user.MustChangePassword,
                PhoneNumber = user.PhoneNumber 
            };

            // Generate the JWT token 
            var tokenRequest = new TokenRequest 
            { 
                Email = user.Email, 
                Id = user.Id,
                Role = userRoles.Roles.First().Name
            };
            var token = _tokenProvider.CreateToken(tokenRequest);
            // A null token from the provider ends the login with an Unauthorized error even though
            // the credentials were valid.
            if (token == null)
            {
                _logger.LogError("Failed to generate token for user {Email}", command.Email);
                return Common.Unauthorized("User", $"Opps! We are sorry something went wrong on our end. Try again or contact support.");
            }

            // Create the response object 
            var response = new UserLoginResponse
            {
                Token = token.Token,
                ExpiresAt = token.ExpiresAt,
                RefreshToken = token.RefreshToken,
                RefreshTokenExpiresAt = token.RefreshTokenExpiresAt,
                UserName = user.UserName,
                User = userProfile,
                Permissions = permission
            };

            // Return the success response 
            return new MessageClass()
            {
                Data = response,
                Message = "Login successful",
                StatusId = 1,
            };

        }
        catch (Exception ex)
        {
            // Log the error 
            _logger.LogCritical(ex, "Error processing login request for user {Email}", command.Email);
            // Any exception raised above, whether from the repositories, permission lookups or
            // token creation, lands here. It is returned as a database error that includes the
            // full exception text, so Handle does not propagate the throw.
            return Infrastructure.DatabaseError($"Failed to process login request {command.Email}", ex.ToString());
        }

    }
   
}

public sealed record UserRequest(string Email, string Password);
