/*
 * Resolves a user's menu permissions by forwarding the query's user id to the permission
 * repository and returning its ErrorOr result unchanged.
 */
using Application.Abstractions.Authorization;
using Application.Abstractions.Messaging;
using Domain.Application.Dtos;
using ErrorOr;

namespace Application.Handlers.Queries.Permission
{
    internal class GetPermissionQueryHandler
        (IPermissionRepository permissionRepository) : IQueryHandler<GetPermissionQuery, List<MenuSetup>>
    {
        private readonly IPermissionRepository _permissionRepository = permissionRepository;

        public async Task<ErrorOr<List<MenuSetup>>> Handle(GetPermissionQuery request, CancellationToken cancellationToken)
        {
            // The null-forgiving operator only silences a nullability warning, and the
            // cancellation token is not passed on.
            return await _permissionRepository.GetPermissionsByUserIdAsync(request.UserId!);

        }

    }
}
