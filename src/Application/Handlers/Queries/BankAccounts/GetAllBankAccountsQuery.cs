/*
 * Defines a parameterless MediatR query whose handler returns the bank account repository's full
 * list unchanged; the repository call takes no cancellation token.
 */
using Application.Abstractions.EntityRepositories.Bank;
using Domain.Application.Entities.Banking;
using MediatR;

namespace Application.Handlers.Queries.BankAccounts;

public record GetAllBankAccountsQuery : IRequest<List<BankAccount>>;
public class GetAllBankAccountsQueryHandler(
    IBankAccountRepository repository) : 
    IRequestHandler<GetAllBankAccountsQuery, List<BankAccount>>
{
    public async Task<List<BankAccount>> Handle(GetAllBankAccountsQuery request, 
        CancellationToken cancellationToken)
    {
        return await repository.GetAllAsync();
    }
}
