/*
 * Query object requesting one page of users; when the caller sets nothing it asks for page 1 with
 * 20 users per page.
 */
using Application.Abstractions.Messaging;
using Application.Helper;

using Domain.Application.Entities.Users;

using ErrorOr;

using MediatR;

namespace Application.Handlers.Queries.Users.GetAllUser;

public sealed class GetAllUserQuery : IQuery<Response<IQueryable<User>>>
{
    public int PageNumber
    {
        get; init;
    } = 1;

    public int PageSize
    {
        get; init;
    } = 20;
}
