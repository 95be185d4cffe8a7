/*
 * Replaces a role's permission set. The handler first confirms the role exists, then removes the
 * permissions currently attached to it. It then adds one active row per distinct permission id and
 * saves through the unit of work. The new rows store the role id in their UserId field. An empty
 * permission list leaves the role with no permissions.
 */
using Application.Abstractions.Authorization;
using Application.Abstractions.Data;
using Application.Abstractions.EntityRepositories.Users;
using Application.Abstractions.Messaging;
using Application.Helper;
using Domain.Application.Entities.Users;
using ErrorOr;
using Microsoft.Extensions.Logging;
using SharedKernel;

namespace Application.Handlers.Commands.Users.UpdateRolePermission;
internal sealed class UpdateRolePermissionsCommandHandler(
    IPermissionRepository permissionRepository,
    IUserPermissionRepository _userPermissionRepository,
    IUserRespository _userRespository,
    IUnitOfWork unitOfWork,
    ILogger<UpdateRolePermissionsCommandHandler> logger)
    : ICommandHandler<UpdateRolePermissionsCommand, MessageClass>
{
    private readonly IPermissionRepository _permissionRepository = permissionRepository;
    private readonly IUserPermissionRepository _userPermissionRepository = _userPermissionRepository;
    private readonly IUserRespository _userRepository = _userRespository;
    private readonly IUnitOfWork _unitOfWork = unitOfWork;

    public async Task<ErrorOr<MessageClass>> Handle(UpdateRolePermissionsCommand command, CancellationToken cancellationToken)
    {
        // Check if role Exist
        if (await _userRepository.GetRoleByIdAsync(command.RoleId) is null)
        {
            return Error.NotFound("Role.NotFound", "Role was not found");
        }

        // remove existing role Permission
        if (!_permissionRepository.RemoveExistRolePermissionAsync(command.RoleId))
        {
            // When removal reports failure, the handler stops before any new rows are built or
            // added.
            return Error.Failure("RolePermission.RemoveFailed", "Failed to remove existing role permissions");
        }

        // map and save role Permission
        var rolePermission = command.PermissionIds.Distinct().Select(permissionId => new UserPermission()
        {
            UserId = command.RoleId,
            PermissionId = permissionId,
            IsActive = true,
            CreatedAt = DateTime.UtcNow,
            CreatedBy = "System Admin"
        }).ToList();

        // Distinct collapses repeated ids, so ids [3, 3, 7] produce two rows. Each row is stamped
        // with the current UTC time.
        await _userPermissionRepository.AddRangeAsync(rolePermission, cancellationToken);

        await _unitOfWork.SaveChangesAsync(cancellationToken);

        // StatusId 1 marks success in the returned message.
        return new MessageClass { StatusId = 1, Message = "Role permissions updated successfully." };
    }
}
