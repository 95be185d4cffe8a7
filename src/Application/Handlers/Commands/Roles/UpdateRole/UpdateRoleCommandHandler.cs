/*
 * Renames an existing role. It loads the role by id and returns NotFound when it is absent.
 * Otherwise it sets the new name, passes the id and name to the repository's update and commits
 * through the unit of work. Unlike role creation, no check is made here that another role already
 * uses the new name.
 */
using Application.Abstractions.Data;
using Application.Abstractions.EntityRepositories.Users;
using Application.Abstractions.Messaging;
using ErrorOr;
using Microsoft.Extensions.Logging;
using SharedKernel;

namespace Application.Handlers.Commands.Roles.UpdateRole
{


    internal sealed class UpdateRoleCommandHandler
        : ICommandHandler<UpdateRoleCommand, MessageClass>
    {
        private readonly IUserRespository _roleRepository;
        private readonly IUnitOfWork _unitOfWork;

        public UpdateRoleCommandHandler(
            IUserRespository roleRepository,
            IUnitOfWork unitOfWork,
            ILogger<UpdateRoleCommandHandler> logger)
        {
            _roleRepository = roleRepository;
            _unitOfWork = unitOfWork;
        }

        public async Task<ErrorOr<MessageClass>> Handle(UpdateRoleCommand command, CancellationToken cancellationToken)
        {
            // 1. Check if the role exists
            var role = await _roleRepository.GetRoleByIdAsync(command.RoleId);
            if (role is null)
            {
                return Errors.Common.NotFound("Role", command.RoleId);
            }

            // The name is assigned to the loaded entity first, so the UpdateRole call below
            // receives command.RoleName through role.Name.
            role.Name = command.RoleName;
            
             await _roleRepository.UpdateRole(
                role.Id,
                role.Name);

            await _unitOfWork.SaveChangesAsync(cancellationToken);

            return new MessageClass { Message = "Role updated successfully.", StatusId = 1 };

        }
    }
}
