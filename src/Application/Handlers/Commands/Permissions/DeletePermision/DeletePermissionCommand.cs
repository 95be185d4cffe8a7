/*
 * Deletes one permission by its string id. The handler looks the permission up, and when it is
 * absent it logs a warning and returns a NotFound error. Otherwise it deletes the permission,
 * persists the change through the unit of work and logs the success. Any exception along the way
 * is logged as critical and converted into a database error instead of propagating to the caller.
 */
using Application.Abstractions.Authorization;
using Application.Abstractions.Data;
using Application.Abstractions.Messaging;
using ErrorOr;
using Microsoft.Extensions.Logging;
using SharedKernel;
using SharedKernel.Errors;

namespace Application.Handlers.Commands.Permissions.DeletePermision
{
    public sealed record DeletePermissionCommand(string permissionId) : ICommand<MessageClass>;


    internal sealed class DeletePermissionCommandHandler(
          IPermissionRepository permissionRepository,
          IUnitOfWork unitOfWork,
          ILogger<DeletePermissionCommandHandler> logger) : ICommandHandler<DeletePermissionCommand, MessageClass>
    {

        public async Task<ErrorOr<MessageClass>> Handle(DeletePermissionCommand command, CancellationToken cancellationToken)
        {
            try
            {
                var permission = await permissionRepository.GetByIdAsync(command.permissionId, cancellationToken);
                if (permission == null)
                {
                    logger.LogWarning("Permission with ID {PermissionId} not found.", command.permissionId);
                    return Common.NotFound("Permission", command.permissionId);
                }
                await permissionRepository.DeleteAsync(permission, cancellationToken);
                // The deletion is persisted here, after DeleteAsync. The success log and message
                // follow only if this call returns without throwing.
                await unitOfWork.PersistChangesAsync(cancellationToken: cancellationToken);
                logger.LogInformation("Permission with ID {PermissionId} deleted successfully.", command.permissionId);
                return new MessageClass
                {
                     Message = "Permission deleted successfully." ,
                    StatusId = 1, 
                };
            }
            catch (Exception ex)
            {
              logger.LogCritical(ex,"Error deleting permission with ID {PermissionId}.", command.permissionId);
              // The error details carry ex.ToString(), so the full exception text, including the
              // stack trace, travels with the returned error.
              return Infrastructure.DatabaseError("Failed to delete permission with ID " + command.permissionId, ex.ToString());
                
            }
        }
    }
} 
