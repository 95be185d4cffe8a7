/*
 * Handles RegisterUserCommand once the validation behaviour lets it through. It rejects a taken
 * e-mail, then an unknown role. It builds a User that is confirmed and verified from the start,
 * hashes the password onto it, and adds the user with the role. It then saves through the unit of
 * work, and only after that publishes UserRegisteredDomainEvent.
 */
using Application.Abstractions.Authentication.Custom;
using Application.Abstractions.Data;
using Application.Abstractions.EntityRepositories.Users;
using Application.Abstractions.Messaging;
using Application.Helper;
using Domain.Application.DomainEvents.Users;
using Domain.Application.Entities.Users;
using ErrorOr;
using MediatR;
using SharedKernel;

namespace Application.Handlers.Commands.Users.Register;

/// <summary>
/// Registers a user with the password they chose and links them to the role named by RoleId.
/// </summary>
internal sealed class RegisterUserCommandHandler(
    IUserRespository userRespository,
    IUnitOfWork unitOfWork,
    IPasswordHasher passwordHasher,
    IDateTimeProvider dateTimeProvider,
    IPublisher publisher)
    : ICommandHandler<RegisterUserCommand, Response<User>>
{
    public async Task<ErrorOr<Response<User>>> Handle(RegisterUserCommand command, CancellationToken cancellationToken)
    {
        // E-mail is checked before the role, so a taken e-mail answers Conflict even when the role
        // is unknown too.
        if (await userRespository.GetAnyByUserEmailAsync(command.Email, cancellationToken))
        {
            return Errors.Common.Conflict("User", $"User with email {command.Email} already exists");
        }

        if (await userRespository.GetRoleByIdAsync(command.RoleId) is null)
        {
            return Errors.Common.NotFound("Role", command.RoleId);
        }

        var user = new User
        {
            Email = command.Email,
            NormalizedEmail = command.Email.ToUpperInvariant(),
            UserName = command.Email,
            NormalizedUserName = command.Email.ToUpperInvariant(),
            FirstName = command.FirstName,
            LastName = command.LastName,
            CreatedAt = dateTimeProvider.UtcNow,
            VerificationToken = Guid.NewGuid().ToString(),
            EmailConfirmed = true,
            PhoneNumberConfirmed = true,
            Verified = DateTime.Now,
            UserNameChangeLimit = 10,
            MustChangePassword = false
        };
        // Hashed once the User exists, since the hasher takes the user as well as the password.
        user.PasswordHash = passwordHasher.HashPassword(user, command.Password);

        await userRespository.AddAsync(user, command.RoleId, cancellationToken);
        await unitOfWork.SaveChangesAsync(cancellationToken);
        // Published after SaveChangesAsync, so notification handlers find the stored user. user.Id
        // already holds the GUID string that IdentityUser's constructor set.
        await publisher.Publish(new UserRegisteredDomainEvent(user.Id), cancellationToken);

        return new Response<User> { Data = user, Message = "User registered successfully.", Succeeded = true };
    }
}
