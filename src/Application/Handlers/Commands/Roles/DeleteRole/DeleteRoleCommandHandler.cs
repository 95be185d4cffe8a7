/*
 * Deletes a role by id. It looks the role up and, when the role is absent, logs a warning and
 * returns a NotFound error. Otherwise it asks the repository to delete the role, commits through
 * the unit of work and logs success. Unlike the permission handler there is no catch, so
 * exceptions from the repository or the save propagate to the caller.
 */
using Application.Abstractions.Data;
using Application.Abstractions.EntityRepositories.Users;
using Application.Abstractions.Messaging;
using ErrorOr;
using Microsoft.Extensions.Logging;
using SharedKernel;

namespace Application.Handlers.Commands.Roles.DeleteRole
{
    internal sealed class DeleteRoleCommandHandler
        : ICommandHandler<DeleteRoleCommand, MessageClass>
    {
        private readonly IUserRespository _roleRepository;
        private readonly IUnitOfWork _unitOfWork;
        private readonly ILogger<DeleteRoleCommandHandler> _logger;

        public DeleteRoleCommandHandler(
            IUserRespository roleRepository,
            IUnitOfWork unitOfWork,
            ILogger<DeleteRoleCommandHandler> logger)
        {
            _roleRepository = roleRepository;
            _unitOfWork = unitOfWork;
            _logger = logger;
        }

        public async Task<ErrorOr<MessageClass>> Handle(DeleteRoleCommand command, CancellationToken cancellationToken)
        {
            // 1. Check if the role exists
            var role = await _roleRepository.GetRoleByIdAsync(command.RoleId);
            if (role is null)
            {
                _logger.LogWarning("Role with ID {RoleId} not found for deletion.", command.RoleId);
                // Returning here skips both DeleteRole and the save, so nothing is changed for an
                // unknown id.
                return Errors.Common.NotFound("Role", command.RoleId);
            }

            // 2. Perform the soft delete
            await _roleRepository.DeleteRole(role.Id);

            // 3. Persist changes to the database
            await _unitOfWork.SaveChangesAsync(cancellationToken);

            // Logged only after SaveChangesAsync completes, so the message follows the commit
            // rather than the repository call alone.
            _logger.LogInformation("Role with ID {RoleId} marked as deleted successfully.", command.RoleId);
            // 4. Return success response
            return new MessageClass { StatusId = 1, Message = "Role deleted successfully." };
        }
    }
}
