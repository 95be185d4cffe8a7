/*
 * Defines a MediatR query that carries a numeric account identifier; its handler passes that
 * identifier to the bank account repository's lookup and returns whatever entity comes back,
 * without further checks.
 */
using Application.Abstractions.EntityRepositories.Bank;
using Domain.Application.Entities.Banking;
using MediatR;

namespace Application.Handlers.Queries.BankAccounts;
public record GetBankAccountByIdQuery(long AccountId) : IRequest<BankAccount>;

public class GetBankAccountByIdQueryHandler(
    IBankAccountRepository repository) : IRequestHandler<GetBankAccountByIdQuery, BankAccount>
{
    public async Task<BankAccount> Handle(GetBankAccountByIdQuery request, 
        CancellationToken cancellationToken)
    {
        return await repository.GetByIdAsync(request.AccountId);
    }
}
