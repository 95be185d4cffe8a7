/*
 * Stores menu permissions and the rows that link them to roles or users. It covers permission
 * create, update and delete, clearing a role's links, menu lists by role or by user, and a user's
 * roles. IUserPermissionRepository adds many link rows in one call.
 */
using Domain.Application.Dtos;
using Domain.Application.Entities.Users;

namespace Application.Abstractions.Authorization;

public interface IPermissionRepository
{
    Task<Permission?> GetByIdAsync(string permissionId, CancellationToken cancellationToken);

    Task AddAsync(Permission permission, CancellationToken cancellationToken);

    Task UpdateAsync(Permission permission, CancellationToken cancellationToken);

    Task DeleteAsync(Permission permission, CancellationToken cancellationToken);

    /// <summary>
    /// Marks the role's linked permissions for removal; the unit of work saves.
    /// </summary>
    bool RemoveExistRolePermissionAsync(string roleId);

    /// <summary>
    /// Returns MenuSetup rather than Permission, so callers get the menu fields without RoleId or
    /// the creation fields.
    /// </summary>
    Task<List<MenuSetup>> GetPermissionByRoleAsync(string roleId, CancellationToken cancellationToken);

    Task<List<MenuSetup>> GetPermissionsByUserIdAsync(string userId);

    Task<UserRolesResponse> GetRolesForUserAsync(string userId);
}

/// <summary>
/// Each UserPermission row links a permission to a user id or a role id.
/// </summary>
public interface IUserPermissionRepository
{
    Task AddRangeAsync(List<UserPermission> userPermissions, CancellationToken cancellationToken);
}
