/*
 * Defines a MediatR query for a single bank statement by numeric identifier; the handler returns
 * the repository's lookup result as is, so a missing statement comes back in whatever form the
 * repository gives.
 */
using Application.Abstractions.EntityRepositories.BankStatements;
using Domain.Application.Entities.Banking;
using MediatR;

namespace Application.Handlers.Queries.BankStatements;

public record GetBankStatementByIdQuery(long Id) : IRequest<BankStatement>;
public class GetBankStatementByIdQueryHandler(
    IBankStatementRepository repository) : IRequestHandler<GetBankStatementByIdQuery, BankStatement>
{
    public async Task<BankStatement> Handle(GetBankStatementByIdQuery request, 
        CancellationToken cancellationToken)
    {
        return await repository.GetByIdAsync(request.Id);
    }
}
