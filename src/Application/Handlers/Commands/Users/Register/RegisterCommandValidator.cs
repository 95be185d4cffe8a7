/*
 * Validates a user registration command with FluentValidation. First and last name must be
 * non-empty, email must be non-empty and shaped like an email address, and password must be
 * non-empty and at least five characters long. The file also holds a MediatR notification handler
 * for the user-registered domain event.
 */
using Domain.Application.DomainEvents.Users;
using FluentValidation;
using MediatR;
using Microsoft.Extensions.Logging;

namespace Application.Handlers.Commands.Users.Register;

internal sealed class RegisterUserCommandValidator : AbstractValidator<RegisterUserCommand>
{
    public RegisterUserCommandValidator()
    {
        RuleFor(c => c.FirstName)
            .NotEmpty();

        RuleFor(c => c.LastName)
            .NotEmpty();

        RuleFor(c => c.Email)
            .NotEmpty()
            .EmailAddress();

        // A four-character password fails this rule and a five-character one passes.
        RuleFor(c => c.Password)
            .NotEmpty()
            .MinimumLength(5);
    }
}
internal sealed class UserRegisteredDomainEventHandler
: INotificationHandler<UserRegisteredDomainEvent>
{
    private readonly ILogger<UserRegisteredDomainEventHandler> _logger;

    public UserRegisteredDomainEventHandler(ILogger<UserRegisteredDomainEventHandler> logger)
    {
        _logger = logger;
    }

    public Task Handle(UserRegisteredDomainEvent notification, CancellationToken cancellationToken)
    {
        return Task.CompletedTask;
    }
}
