/*
 * Manages permission rows and the UserPermission links, and builds menu lists for roles and users.
 * Writes only mark changes on the shared scoped context. Both menu queries end in MenuAsync, which
 * takes a list of owner ids that can be role ids or a user id.
 */
using Application.Abstractions.Authorization;
using Domain.Application.Dtos;
using Domain.Application.Entities.Users;
using Infrastructure.Data;
using Microsoft.EntityFrameworkCore;

namespace Infrastructure.Repositories;

/// <summary>
/// Permissions and their links; the unit of work saves what this marks. A role's permissions are
/// those whose RoleId is the role and those linked to it by active UserPermission rows whose
/// UserId is the role's id.
/// </summary>
internal sealed class PermissionRepository(ApplicationDbContext context) : IPermissionRepository, IUserPermissionRepository
{
    public Task<Permission?> GetByIdAsync(string permissionId, CancellationToken cancellationToken) =>
        context.Permissions.FirstOrDefaultAsync(p => p.PermissionId == permissionId, cancellationToken);

    /// <summary>
    /// Only marks the permission as Added; nothing reaches the database until the context is saved.
    /// </summary>
    public async Task AddAsync(Permission permission, CancellationToken cancellationToken) =>
        await context.Permissions.AddAsync(permission, cancellationToken);

    public async Task UpdateAsync(Permission permission, CancellationToken cancellationToken)
    {
        var stored = await GetByIdAsync(permission.PermissionId, cancellationToken)
            ?? throw new InvalidOperationException($"No permission has the id {permission.PermissionId}.");
        // The creation fields are saved first and put back after SetValues, so an update never
        // changes CreatedAt or CreatedBy, whatever the caller sends.
        var (createdAt, createdBy) = (stored.CreatedAt, stored.CreatedBy);
        context.Entry(stored).CurrentValues.SetValues(permission);
        (stored.CreatedAt, stored.CreatedBy) = (createdAt, createdBy);
    }

    public Task DeleteAsync(Permission permission, CancellationToken cancellationToken)
    {
        // If the permission is not tracked, Remove attaches it and marks it Deleted, so its key
        // must match an existing row.
        context.Permissions.Remove(permission);
        return Task.CompletedTask;
    }

    public async Task AddRangeAsync(List<UserPermission> userPermissions, CancellationToken cancellationToken) =>
        await context.UserPermissions.AddRangeAsync(userPermissions, cancellationToken);

    public bool RemoveExistRolePermissionAsync(string roleId)
    {
        // Loads every link whose UserId is the role id, active or not, and marks it Deleted; the
        // method returns true whether or not any rows were found.
        context.UserPermissions.RemoveRange(context.UserPermissions.Where(u => u.UserId == roleId));
        return true;
    }

    /// <summary>
    /// Gives the menu for one role, that is, the permissions tied to that role id.
    /// </summary>
    public Task<List<MenuSetup>> GetPermissionByRoleAsync(string roleId, CancellationToken cancellationToken) =>
        MenuAsync([roleId], cancellationToken);

    /// <summary>
    /// Those of the user's roles and those linked to the user's own id.
    /// </summary>
    public async Task<List<MenuSetup>> GetPermissionsByUserIdAsync(string userId)
    {
        // The owner list is the user's role ids plus the user's own id; for example, user u1 in
        // roles r1 and r2 gives [r1, r2, u1].
        var owners = await context.UserRoles.Where(r => r.UserId == userId).Select(r => r.RoleId).ToListAsync();
        owners.Add(userId);
        return await MenuAsync(owners, CancellationToken.None);
    }

    /// <summary>
    /// Returns an empty Roles list when the user has no role links.
    /// </summary>
    public async Task<UserRolesResponse> GetRolesForUserAsync(string userId) => new()
    {
        Roles = await context.Roles
            .Where(r => context.UserRoles.Any(ur => ur.UserId == userId && ur.RoleId == r.Id))
            .ToListAsync()
    };

    /// <summary>
    /// A permission is included when its RoleId is one of the owners or an active link ties it to
    /// an owner. Because the filter runs over Permissions, each permission appears at most once,
    /// even if several owners match; a null RoleId simply fails the first test.
    /// </summary>
    private Task<List<MenuSetup>> MenuAsync(List<string> owners, CancellationToken cancellationToken) =>
        context.Permissions
            .Where(p => owners.Contains(p.RoleId!) || context.UserPermissions.Any(
                u => u.IsActive && u.PermissionId == p.PermissionId && owners.Contains(u.UserId)))
            .OrderBy(p => p.PermissionOrder)
            .Select(p => new MenuSetup
            {
                PermissionId = p.PermissionId,
                PermissionCode = p.PermissionCode,
                PermissionName = p.PermissionName,
                PermissionUrl = p.PermissionUrl,
                ParentPermissionCode = p.ParentPermissionCode,
                SectionName = p.SectionName,
                MenuFileName = p.MenuFileName,
                ImgClass = p.ImgClass,
                SectionImgClass = p.SectionImgClass,
                PermissionOrder = p.PermissionOrder
            })
            .ToListAsync(cancellationToken);
}
