/*
 * Looks up the menu permissions granted to a role. The handler asks the permission repository for
 * the role's MenuSetup list and returns NotFound when the list is null or empty. Otherwise it
 * wraps the list in a successful Response. Exceptions are logged and turned into a database error.
 */
using Application.Abstractions.Authorization;
using Application.Abstractions.Data;
using Application.Abstractions.Messaging;
using Application.Helper;
using Application.Handlers.Queries.Users.GetByEmail;
using Domain.Application.Dtos;
using ErrorOr;
using Microsoft.AspNetCore.Identity;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.Logging;
using SharedKernel;

namespace Application.Handlers.Queries.Users.GetPermisionByRole;
public sealed record GetPermisionByRoleQuery(string RoleId) : IQuery<Response<List<MenuSetup>>>
{
}

internal sealed class GetPermisionByRoleQueryHandler : IQueryHandler<GetPermisionByRoleQuery, Response<List<MenuSetup>>>
{
    private readonly IPermissionRepository _permissionRepository;
    private readonly ILogger<GetPermisionByRoleQueryHandler> _logger;
    public GetPermisionByRoleQueryHandler(IPermissionRepository permissionRepository, ILogger<GetPermisionByRoleQueryHandler> logger)
    {
        _permissionRepository = permissionRepository;
        _logger = logger;
    }

    public  async Task<ErrorOr<Response<List<MenuSetup>>>> Handle(GetPermisionByRoleQuery query, CancellationToken cancellationToken)
    {
        try
        {
            var permissions = await _permissionRepository.GetPermissionByRoleAsync(query.RoleId, cancellationToken);

            // A null result and an empty list are treated alike, so a role with no assigned
            // permissions yields NotFound rather than an empty success.
            if (permissions == null || !permissions.Any())
            {
                _logger.LogWarning("No permissions found for role {RoleId}", query.RoleId);
                return Errors.Common.NotFound("RolePermissions", $"No permissions found for role {query.RoleId}.");
            }

            // Succeeded is set explicitly, and the message is fixed text that does not depend on
            // the role.
            return new Response<List<MenuSetup>>
            {
                Data = permissions,
                Message = "Permissions retrieved successfully.",
                Succeeded = true
            };
        }
        catch (Exception ex)
        {
            _logger.LogError(ex, "Error occurred while fetching permissions for role {RoleId}", query.RoleId);
            // The exception is only logged. The returned error carries a generic message, so
            // callers get no exception details, unlike the by-id handler, which returns the
            // exception text.
            return Errors.Infrastructure.DatabaseError(string.Empty, "Failed to process request");
        }
    }
}
