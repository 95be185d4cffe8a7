/*
 * Input for creating an admin or report user; the handler reads TypeId "2" as admin and any other
 * value as report.
 */
using Application.Abstractions.Messaging;
using Serilog;
using SharedKernel;

namespace Application.Handlers.Commands.Users.CreateAdminUser
{
    public sealed record CreateAdminUserCommand(
        string Email,
        string FirstName,
        string PhoneNumber,
        string UserName,
        string TypeId
        ) : ICommand<MessageClass>;
}
