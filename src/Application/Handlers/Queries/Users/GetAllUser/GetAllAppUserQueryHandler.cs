/*
 * Builds a list of user summaries for every user not flagged as deleted: it filters users through
 * the repository, then for each one asks the permission repository for its roles and copies the
 * role names, creation time and email into a DTO. Any exception in either step is logged and
 * turned into a database error result instead of propagating.
 */
using Application.Abstractions.Authentication.Custom;
using Application.Abstractions.Authorization;
using Application.Abstractions.EntityRepositories.Users;
using Application.Abstractions.Messaging;
using Application.Models.UserDto;

using ErrorOr;

using Microsoft.Extensions.Logging;

using SharedKernel.Errors;

namespace Application.Handlers.Queries.Users.GetAllUser;

internal sealed class GetAllAppUserQueryHandler : IQueryHandler<GetAllAppUserQuery, List<ApplicationUserDto>>
{
    private IUserRespository _iuserRespository;
    private readonly ILogger<GetAllAppUserQueryHandler> _logger;
    private readonly IPermissionRepository _permissionRepository;
    public GetAllAppUserQueryHandler(IUserRespository _iuserRespository, IUserContext userContext, ILogger<GetAllAppUserQueryHandler> _logger, IPermissionRepository permissionRepository)
    {
        this._iuserRespository = _iuserRespository;
        this._logger = _logger;
        _permissionRepository = permissionRepository;
    }
    public async Task<ErrorOr<List<ApplicationUserDto>>> Handle(GetAllAppUserQuery query, CancellationToken cancellationToken)
    {
        try
        {
            // ToList runs the filter now, so the loop below works on a fixed set of users.
            var users = _iuserRespository.Get(x => x.IsDeleted == false).ToList();
            var queryResult = new List<ApplicationUserDto>();
            foreach (var item in users)
            {
                // Roles are fetched one user at a time with an awaited call each, so the number of
                // role lookups grows with the number of users.
                var roleResponse = await _permissionRepository.GetRolesForUserAsync(item.Id);

                queryResult.Add(
                    new ApplicationUserDto
                    {
                        Role = roleResponse.Roles.Select(x => x.Name).ToList(),
                        EnabledDate = item.CreatedAt,
                        EmailAddress = item.Email
                    }
                 );
            }

            return queryResult;
        }
        catch (Exception ex)
        {
            // Log the exception
            _logger.LogError(ex, "Error occurred while fetching users.");

            // The caller receives only a generic error; exception detail goes to the log above.
            return Infrastructure.DatabaseError(string.Empty, $"Failed to process request");
        }
    }
}
