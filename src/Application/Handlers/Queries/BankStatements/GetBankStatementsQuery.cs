/*
 * Defines a parameterless MediatR query whose handler returns every bank statement from the
 * repository's GetAllAsync as a list, with no filtering or paging at this layer.
 */
using Application.Abstractions.EntityRepositories.BankStatements;
using Domain.Application.Entities.Banking;
using MediatR;

namespace Application.Handlers.Queries.BankStatements;

public record GetBankStatementsQuery : IRequest<List<BankStatement>>;
public class GetBankStatementsQueryHandler(
    IBankStatementRepository repository): 
    IRequestHandler<GetBankStatementsQuery, List<BankStatement>>
{
    public async Task<List<BankStatement>> Handle(GetBankStatementsQuery request,
         CancellationToken cancellationToken)
    {
        return await repository.GetAllAsync();
    }
}
