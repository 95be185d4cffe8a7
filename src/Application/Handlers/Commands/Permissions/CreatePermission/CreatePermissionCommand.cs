/*
 * Adds a menu permission entry tied to a role. The command carries the permission's display and
 * navigation data plus a RoleId. The handler first looks the role up through the user repository
 * and returns a NotFound error if the role is missing. Otherwise it builds a Permission with a new
 * GUID string as its id, adds it through the permission repository and commits through the unit of
 * work before returning a success message. Results are wrapped in ErrorOr, so callers receive
 * either the message or an error.
 */
using Application.Abstractions.Authorization;
using Application.Abstractions.Data;
using Application.Abstractions.EntityRepositories.Users;
using Application.Abstractions.Messaging;
using Domain.Application.Entities.Users;
using ErrorOr;
using Microsoft.Extensions.Logging;
using SharedKernel;

namespace Application.Handlers.Commands.Permissions.CreatePermission
{
    public sealed record  CreatePermissionsCommand(
          string PermissionUrl,
          string PermissionName,
          string SectionName,
          string ParentPermissionCode,
          string PermissionCode,
          string MenuFileName,
          string ImgClass,
          string SectionImgClass,
          int? PermissionOrder,
          string RoleId
        ) : ICommand<MessageClass>;

    internal sealed class CreatePermissionCommandHandler : ICommandHandler<CreatePermissionsCommand, MessageClass>
    {
        private readonly IPermissionRepository _permissionRepository;
        private readonly IUserRespository _userRespository;
        private readonly IUnitOfWork _unitOfWork;

        public CreatePermissionCommandHandler(IPermissionRepository permissionRepository, IUserPermissionRepository _userPermissionRepository, IUserRespository _userRespository, IUnitOfWork unitOfWork, ILogger<CreatePermissionCommandHandler> logger)
        {
            _permissionRepository = permissionRepository;
            this._userRespository = _userRespository;
            _unitOfWork = unitOfWork;
        }

        public async Task<ErrorOr<MessageClass>> Handle(CreatePermissionsCommand command, CancellationToken cancellationToken)
        {
            //check if the roleId exists
            var role = await _userRespository.GetRoleByIdAsync(command.RoleId);
            // Returning here means nothing is added or saved, so an unknown RoleId leaves storage
            // unchanged and the caller gets a "Role.NotFound" error naming the id.
            if (role == null)
            {
                return Error.NotFound(
                    code: "Role.NotFound",
                    description: $"Role with Id '{command.RoleId}' was not found.");
            }

            // Create the group permission
            var groupPermission = new Permission
            {
                PermissionId = Guid.NewGuid().ToString(),
                PermissionCode = command.PermissionCode,
                PermissionName = command.PermissionName,
                PermissionOrder = command.PermissionOrder,
                PermissionUrl = command.PermissionUrl,
                ParentPermissionCode = command.ParentPermissionCode,
                SectionName = command.SectionName,
                MenuFileName = command.MenuFileName,
                ImgClass = command.ImgClass,
                SectionImgClass = command.SectionImgClass,
                RoleId = command.RoleId,
                CreatedAt = DateTime.UtcNow,
                CreatedBy = "System Admin"
            };

            // The permission is written only once SaveChangesAsync on the unit of work completes.
            // The success message is built after both awaits, and nothing here catches exceptions.
            // A failure in either call therefore propagates as an exception rather than as an
            // ErrorOr error.
            await _permissionRepository.AddAsync(groupPermission, cancellationToken);
            await _unitOfWork.SaveChangesAsync(cancellationToken);
            return new MessageClass
            {
                StatusId = 1,
                Message = "Permission created successfully."
            }; 
        }
    }
}
