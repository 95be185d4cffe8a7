/*
 * Requests a new role with the given name; duplicate names are rejected.
 */
using Application.Abstractions.Messaging;
using ErrorOr;
using SharedKernel;

namespace Application.Handlers.Commands.Roles.CreateRole
{
    public sealed record CreateRoleCommand(
    string Name) : ICommand<MessageClass>;


}
