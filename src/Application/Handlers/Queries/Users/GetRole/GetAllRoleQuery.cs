/*
 * Returns every Identity role. The handler calls GetAllRoleAsync on the user repository and wraps
 * the result as an IQueryable in a successful Response. It logs any exception and converts it into
 * a database error.
 */
using Application.Abstractions.Authentication.Custom;
using Application.Abstractions.EntityRepositories.Users;
using Application.Abstractions.Messaging;
using Application.Helper;
using ErrorOr;
using Microsoft.AspNetCore.Identity;
using Microsoft.Extensions.Logging;
using SharedKernel;

namespace Application.Handlers.Queries.Users.GetRole;

public sealed class GetAllRoleQuery : IQuery<Response<IQueryable<IdentityRole>>>
{
}

internal sealed class GetAllRoleQueryHandler : IQueryHandler<GetAllRoleQuery, Response<IQueryable<IdentityRole>>>
{
    private readonly IUserRespository _roleRepo;
    private readonly ILogger<GetAllRoleQueryHandler> _logger;

    public GetAllRoleQueryHandler(
        IUserRespository _iroleRepository,
        IUserContext userContext,
        ILogger<GetAllRoleQueryHandler> _logger)
    {
        _roleRepo = _iroleRepository;
        this._logger = _logger;
    }

    public async Task<ErrorOr<Response<IQueryable<IdentityRole>>>> Handle(GetAllRoleQuery query, CancellationToken cancellationToken)
    {
        try
        {
            // The roles are awaited before AsQueryable is applied, so the repository work runs
            // inside this try block and any failure there is caught below.
            return new Response<IQueryable<IdentityRole>>((await _roleRepo.GetAllRoleAsync()).AsQueryable(),true,null);
        }
        catch (Exception ex)
        {
            // No role data is returned on failure; the error text is generic and the exception
            // details go only to the log.
            _logger.LogError(ex, "Error occurred while fetching roles.");
            return Errors.Infrastructure.DatabaseError(string.Empty, "Failed to process request");
        }
    }
}
