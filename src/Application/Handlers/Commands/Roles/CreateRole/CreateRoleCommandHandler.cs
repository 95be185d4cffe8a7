/*
 * Creates a role after checking by name that none exists, then commits through the unit of work. A
 * duplicate name returns a Conflict error with code Role.Conflict, and nothing is created.
 * Otherwise the repository creates the role and a StatusId 1 message is returned.
 */
using Application.Abstractions.Data;
using Application.Abstractions.EntityRepositories.Users;
using Application.Abstractions.Messaging;
using ErrorOr;
using Microsoft.Extensions.Logging;
using SharedKernel;

namespace Application.Handlers.Commands.Roles.CreateRole
{


    internal sealed class CreateRoleCommandHandler
        : ICommandHandler<CreateRoleCommand, MessageClass>
    {
        private readonly IUserRespository _roleRepository;
        private readonly IUnitOfWork _unitOfWork;

        public CreateRoleCommandHandler(
            IUserRespository roleRepository,
            IUnitOfWork unitOfWork,
            ILogger<CreateRoleCommandHandler> logger)
        {
            _roleRepository = roleRepository;
            _unitOfWork = unitOfWork;
        }

        public async Task<ErrorOr<MessageClass>> Handle(CreateRoleCommand command, CancellationToken cancellationToken)
        {
            // The name lookup must come first so the conflict is reported before CreateRole runs;
            // how names are compared is up to the repository.
            var existingRole = await _roleRepository.GetRoleByNameAsync(command.Name);
            if (existingRole is not null)
            {
                return Error.Conflict(
                    "Role.Conflict",
                    $"A role with the name '{command.Name}' already exists.");
            }

            await _roleRepository.CreateRole(command.Name);

            await _unitOfWork.SaveChangesAsync(cancellationToken);

            
            return new MessageClass { StatusId = 1, Message = "Role created successfully." };
        }
    }
}
