/*
 * Looks up a user by email and returns their id, names and email, but only when the found user's
 * id matches the current user's id from the user context. A missing user yields a not-found error,
 * a mismatch yields an unauthorized error, and any exception becomes a database error.
 */
using Application.Abstractions.Authentication.Custom;
using Application.Abstractions.EntityRepositories.Users;
using Application.Abstractions.Messaging;

using ErrorOr;

using SharedKernel.Errors;

namespace Application.Handlers.Queries.Users.GetByEmail;

internal sealed class GetUserByEmailQueryHandler : IQueryHandler<GetUserByEmailQuery, UserResponse>
{
    private IUserRespository _iuserRespository;
    IUserContext userContext;
    public GetUserByEmailQueryHandler(IUserRespository _iuserRespository, IUserContext userContext)
    {
        this._iuserRespository = _iuserRespository;
        this.userContext = userContext;
    }
    public async Task<ErrorOr<UserResponse>> Handle(GetUserByEmailQuery query, CancellationToken cancellationToken)
    {
        try
        {
            var user = await _iuserRespository.GetByUserEmailAsync(query.Email, cancellationToken);

            if (user == null)
            {
                return Common.NotFound("User", query.Email);
            }

            var response = new UserResponse
            {
                Id = user.Id,
                FirstName = user.FirstName,
                LastName = user.LastName,
                Email = user.Email
            };
            // Ids are compared as strings: the context's UserId is converted with ToString and
            // compared ordinally to the stored Id, so any formatting difference, such as letter
            // case, counts as a mismatch.
            if (response.Id != userContext.UserId.ToString())
                return Common.Unauthorized("User", "Invalid email supplied.");
            return response;
        }
        catch (Exception ex)
        {
            // Unlike the list handlers, nothing is logged here; the full exception text is passed
            // into the error result instead.
            return Infrastructure.DatabaseError($"Failed to process request {query.Email}", ex.ToString());
        }
    }
}
