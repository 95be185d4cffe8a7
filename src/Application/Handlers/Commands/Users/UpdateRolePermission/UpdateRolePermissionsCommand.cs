/*
 * Carries a role identifier and a list of permission identifiers as a command whose handler
 * answers with a MessageClass.
 */
using Application.Abstractions.Messaging;
using ErrorOr;
using Microsoft.AspNetCore.Http;
using SharedKernel;
namespace Application.Handlers.Commands.Users.UpdateRolePermission;

public sealed record UpdateRolePermissionsCommand(string RoleId, 
    List<string> PermissionIds) : ICommand<MessageClass>;
