/*
 * MediatR notification that RegisterUserCommandHandler publishes, carrying the new user's Id,
 * after saving.
 */
using MediatR;

namespace Domain.Application.DomainEvents.Users;

public sealed record UserRegisteredDomainEvent(string UserId) : INotification;
