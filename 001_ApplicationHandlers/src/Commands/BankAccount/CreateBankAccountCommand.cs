using Domain.External.Dtos.BankAccount;
using MediatR;

namespace Application.Handlers.Commands.BankAccount
{
    /// <summary>
    /// Wraps the DTO as a MediatR request whose response is a long.
    /// </summary>
    public record CreateBankAccountCommand(CreateBankAccountDto Request) : IRequest<long>;
}
