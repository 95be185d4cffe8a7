/*
 * Carries every value needed to rewrite one permission record, keyed by PermissionId; the handler
 * copies each field onto a new Permission and replies with a MessageClass.
 */
using Application.Abstractions.Messaging;
using ErrorOr;
using SharedKernel;

namespace Application.Handlers.Commands.Permissions.UpdatePermission
{
    public sealed record UpdatePermissionCommand(
    string PermissionId,
    string PermissionUrl,
    string PermissionName,
    string? SectionName,
    string? ParentPermissionCode,
    string PermissionCode,
    string MenuFileName,
    string ImgClass,
    string SectionImgClass,
    int? PermissionOrder,
    string RoleId
) : ICommand<MessageClass>;



}
