using Application.Abstractions.Messaging;
using Application.Helper;
using Domain.Application.Entities.Users;
using ErrorOr;

namespace Application.Handlers.Commands.Users.Register;
/// <summary>
/// Represents a command to register a new user with the specified credentials and role information.
/// </summary>
/// <param name="Email">The email address of the user to register. Must be a valid, unique email address.</param>
/// <param name="FirstName">The first name of the user to register.</param>
/// <param name="LastName">The last name of the user to register.</param>
/// <param name="Password">The password for the new user account. Must meet the system's password requirements.</param>
/// <param name="RoleId">The identifier of the role to assign to the user. Determines the user's permissions within the system.</param>
public sealed record RegisterUserCommand(string Email, string FirstName, string LastName, string Password, string RoleId)
  : ICommand<Response<User>>;
