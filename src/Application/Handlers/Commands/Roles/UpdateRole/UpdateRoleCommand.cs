/*
 * Carries the id of an existing role and the new name to give it.
 */
using Application.Abstractions.Messaging;
using ErrorOr;
using SharedKernel;

namespace Application.Handlers.Commands.Roles.UpdateRole
{
    public sealed record UpdateRoleCommand(
    string RoleId,
    string RoleName
    ) : ICommand<MessageClass>;


}
