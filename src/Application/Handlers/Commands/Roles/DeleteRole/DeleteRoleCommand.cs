/*
 * Identifies the role to delete by id; an unknown id yields NotFound.
 */
using Application.Abstractions.Messaging;
using ErrorOr;
using SharedKernel;

namespace Application.Handlers.Commands.Roles.DeleteRole
{
    public sealed record DeleteRoleCommand(
    string RoleId

   ) : ICommand<MessageClass>;

}
