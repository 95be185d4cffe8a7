/*
 * Fetches one page of users through the repository using the page number and size carried by the
 * query, and returns them wrapped in a successful Response whose message is null. Exceptions are
 * caught, logged and mapped to a database error result.
 */
using Application.Abstractions.Authentication.Custom;
using Application.Abstractions.EntityRepositories.Users;
using Application.Abstractions.Messaging;
using Application.Helper;

using Domain.Application.Entities.Users;

using ErrorOr;

using Microsoft.Extensions.Logging;

using SharedKernel.Errors;

namespace Application.Handlers.Queries.Users.GetAllUser;

internal sealed class GetAllUserQueryHandler : IQueryHandler<GetAllUserQuery, Response<IQueryable<User>>>
{
    private IUserRespository _iuserRespository;
    private readonly ILogger<GetAllUserQueryHandler> _logger;
    public GetAllUserQueryHandler(IUserRespository _iuserRespository, IUserContext userContext, ILogger<GetAllUserQueryHandler> _logger)
    {
        this._iuserRespository = _iuserRespository;
        this._logger = _logger;
    }
    public async Task<ErrorOr<Response<IQueryable<User>>>> Handle(GetAllUserQuery query, CancellationToken cancellationToken)
    {
        try
        {
            // Page number and size are passed on as given; this handler does no range check, so
            // values such as zero reach the repository.
            var users = await _iuserRespository.GetPagedAsync(query.PageNumber, query.PageSize);
            var queryResult = users.AsQueryable();

            return new Response<IQueryable<User>>(queryResult, true, null);
        }
        catch (Exception ex)
        {
            // Log the exception
            _logger.LogError(ex, "Error occurred while fetching users.");

            // Exception detail goes only to the log; the caller sees a generic message.
            return Infrastructure.DatabaseError(string.Empty, $"Failed to process request");
        }
    }
}
