/*
 * Command record carrying an email with first and last names, answered by an optional Response
 * wrapping a User.
 */
using Application.Abstractions.Messaging;
using Application.Helper;
using Domain.Application.Entities.Users;

namespace Application.Handlers.Commands.Users.Register;

public sealed record UpdateUserProfileCommand(
    string Email,
    string FirstName,
    string LastName) : ICommand<Response<User>?>;
