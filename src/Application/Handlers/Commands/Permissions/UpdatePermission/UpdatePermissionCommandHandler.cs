/*
 * Rewrites an existing permission. The handler first loads the record by id only to confirm it
 * exists. It then builds a replacement Permission entirely from the command, passes it to the
 * repository's update and commits through the unit of work. A missing record returns a NotFound
 * error before any update or save runs. Any exception from the lookup, update or save is logged as
 * critical and returned as a database error rather than thrown.
 */
using Application.Abstractions.Authorization;
using Application.Abstractions.Data;
using Application.Abstractions.Messaging;
using Domain.Application.Entities.Users;
using ErrorOr;
using Microsoft.Extensions.Logging;
using SharedKernel;

namespace Application.Handlers.Commands.Permissions.UpdatePermission
{



    internal sealed class UpdatePermissionCommandHandler
        : ICommandHandler<UpdatePermissionCommand, MessageClass>
    {
        private readonly IPermissionRepository _permissionRepository;
        private readonly IUnitOfWork _unitOfWork;
        private readonly ILogger<UpdatePermissionCommandHandler> _logger;

        public UpdatePermissionCommandHandler(
            IPermissionRepository permissionRepository,
            IUnitOfWork unitOfWork,
            ILogger<UpdatePermissionCommandHandler> logger)
        {
            _permissionRepository = permissionRepository;
            _unitOfWork = unitOfWork;
            _logger = logger;
        }

        public async Task<ErrorOr<MessageClass>> Handle(UpdatePermissionCommand command, CancellationToken cancellationToken)
        {
            try
            {
                // The loaded entity is used only for this existence check; none of its values are
                // carried into the update.
                var existingPermission = await _permissionRepository.GetByIdAsync(command.PermissionId, cancellationToken);

                if (existingPermission is null)
                {
                    _logger.LogWarning("Permission with ID {Id} not found for update.", command.PermissionId);
                    return Errors.Common.NotFound("Permission", command.PermissionId);
                }

                // Every property comes from the command, so a null SectionName,
                // ParentPermissionCode or PermissionOrder in the request is set to null on the
                // entity passed to the update, not filled from the stored record.
                var permissionToUpdate = new Permission
                {
                    PermissionId = command.PermissionId,
                    PermissionUrl = command.PermissionUrl,
                    PermissionName = command.PermissionName,
                    SectionName = command.SectionName,
                    ParentPermissionCode = command.ParentPermissionCode,
                    PermissionCode = command.PermissionCode,
                    MenuFileName = command.MenuFileName,
                    ImgClass = command.ImgClass,
                    SectionImgClass = command.SectionImgClass,
                    PermissionOrder = command.PermissionOrder,
                    RoleId = command.RoleId
                };

              

                await _permissionRepository.UpdateAsync(permissionToUpdate, cancellationToken);
                // Changes are committed here, after the update call; if the save throws, the catch
                // below reports failure and the success log and message are skipped.
                await _unitOfWork.SaveChangesAsync(cancellationToken);

                _logger.LogInformation("Permission with ID {Id} updated successfully.", command.PermissionId);

                return new MessageClass { Message = "Permission updated successfully.", StatusId = 1 };

            }
            catch (Exception ex)
            {
                _logger.LogCritical(ex, "Error updating permission with ID {Id}.", command.PermissionId);
                // The full exception text, including its stack trace, goes into the error's
                // description alongside the summary message.
                return Errors.Infrastructure.DatabaseError(
                    $"Failed to update permission with ID {command.PermissionId}",
                    ex.ToString());
            }
        }
    }
}
