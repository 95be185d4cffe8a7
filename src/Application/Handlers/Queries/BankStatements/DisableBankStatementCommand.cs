/*
 * Wraps a bank statement identifier in a MediatR command whose handler passes it to the statement
 * repository's disable operation and returns that call's boolean result directly.
 */
using Application.Abstractions.EntityRepositories.BankStatements;
using MediatR;

namespace Application.Handlers.Queries.BankStatements;

public record DisableBankStatementCommand(long Id): IRequest<bool>;

public class DisableBankStatementCommandHandler(
    IBankStatementRepository repository) : IRequestHandler<DisableBankStatementCommand, bool>
{
    public async Task<bool> Handle(DisableBankStatementCommand request, 
        CancellationToken cancellationToken)
    {
        return await repository.DisableAsync(request.Id);
    }
}
