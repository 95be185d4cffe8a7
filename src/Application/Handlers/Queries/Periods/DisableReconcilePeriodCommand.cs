/*
 * Pairs a MediatR command carrying a reconcile period id with a handler that forwards that id to
 * the repository's disable method and returns its boolean unchanged, without passing the
 * cancellation token.
 */
using Application.Abstractions.EntityRepositories.Periods;
using MediatR;

namespace Application.Handlers.Queries.Periods;
public record DisableReconcilePeriodCommand(long PeriodId) : IRequest<bool>;

public class DisableReconcilePeriodCommandHandler
    : IRequestHandler<DisableReconcilePeriodCommand, bool>
{
    private readonly IReconcilePeriodRepository _repository;

    public DisableReconcilePeriodCommandHandler(IReconcilePeriodRepository repository)
    {
        _repository = repository;
    }

    public async Task<bool> Handle(
        DisableReconcilePeriodCommand request,
        CancellationToken cancellationToken)
    {
        return await _repository.DisableAsync(request.PeriodId);
    }
}
