/*
 * Query for a user's menu permissions, sent through the project's IQuery abstraction.
 */
using Application.Abstractions.Authorization;
using Application.Abstractions.Messaging;
using Domain.Application.Dtos;
using ErrorOr;

namespace Application.Handlers.Queries.Permission
{
    public class GetPermissionQuery : IQuery<List<MenuSetup>>
    {
        public required string UserId { get; set; }
    }
}
