/*
 * Defines a MediatR command that carries a bank statement id, together with its handler. The
 * handler passes the id to the repository's delete and returns that boolean unchanged. The
 * cancellation token is not forwarded to the repository.
 */
using Application.Abstractions.EntityRepositories.BankStatements;
using MediatR;

namespace Application.Handlers.Queries.BankStatements;
public record DeleteBankStatementCommand(long Id) : IRequest<bool>;

public class DeleteBankStatementCommandHandler
    : IRequestHandler<DeleteBankStatementCommand, bool>
{
    private readonly IBankStatementRepository _repository;

    public DeleteBankStatementCommandHandler(IBankStatementRepository repository)
    {
        _repository = repository;
    }

    public async Task<bool> Handle(
        DeleteBankStatementCommand request,
        CancellationToken cancellationToken)
    {
        return await _repository.DeleteAsync(request.Id);
    }
}
