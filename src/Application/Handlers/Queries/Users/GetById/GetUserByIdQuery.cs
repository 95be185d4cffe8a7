/*
 * Answers a request for a user's own profile. The handler checks the requested id against the
 * caller's id from the user context, loads the user from the repository by id, and maps the entity
 * to a UserResponse. Failures come back as ErrorOr errors rather than thrown exceptions.
 */
using Application.Abstractions.Authentication.Custom;
using Application.Abstractions.EntityRepositories.Users;
using Application.Abstractions.Messaging;
using Application.Helper;
using Domain.Application.Entities.Users;
using ErrorOr;
using Microsoft.Extensions.Logging;
using Microsoft.Extensions.Options;
using SharedKernel;
using System.Text.Json;

namespace Application.Handlers.Queries.Users.GetById;

public sealed record GetUserByIdQuery(Guid UserId) : IQuery<UserResponse>
{
}
internal sealed class GetUserByIdQueryHandler : IQueryHandler<GetUserByIdQuery, UserResponse>
{
    private readonly IUserRespository _userRepo;
    private readonly IUserContext _userContext;

    public GetUserByIdQueryHandler(
        IUserRespository _iuserRespository,
        IUserContext userContext)
    {
        _userRepo = _iuserRespository;
        _userContext = userContext;
    }

    public async Task<ErrorOr<UserResponse>> Handle(GetUserByIdQuery query, CancellationToken cancellationToken)
    {
        try
        {
            // Only the signed-in user may read their own record, so any other Guid gets
            // Unauthorized before the repository is touched.
            if (query.UserId != _userContext.UserId)
            {
                return Errors.Common.Unauthorized("Authentication", "User not recognized");
            }
            // The repository takes the id as a string, so the Guid is passed in its default
            // hyphenated text form.
            var user = await _userRepo.GetByIdAsync(query.UserId.ToString(),cancellationToken);
            if (user is null)
            {
                return Errors.Common.NotFound("User", query.UserId.ToString());
            }
            return new UserResponse
            {
                Id = user.Id,
                FirstName = user.FirstName!,
                LastName = user.LastName!,
                Email = user.Email!,
            };
        }
        catch (Exception ex)
        {
            // Any exception, including a cancellation, is caught here and reported as a database
            // error carrying the user id and the full exception text.
            return Errors.Infrastructure.DatabaseError("Failed to process request " + query.UserId.ToString(), ex.ToString());
        }
    }
}

public sealed record UserResponse
{
    public string Id { get; init; } = string.Empty;
    public string Email { get; init; } = string.Empty;
    public string FirstName { get; init; } = string.Empty;
    public string LastName { get; init; } = string.Empty;
}
