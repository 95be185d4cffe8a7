/*
 * Parameterless query object asking for all application users as a list of DTOs.
 */
using Application.Abstractions.Messaging;
using Application.Models.UserDto;

using ErrorOr;

using MediatR;
namespace Application.Handlers.Queries.Users.GetAllUser;

public sealed class GetAllAppUserQuery : IQuery<List<ApplicationUserDto>>
{
}
