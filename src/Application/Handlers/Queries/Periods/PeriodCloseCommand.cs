/*
 * Pairs a MediatR command holding a period id with a handler that forwards the id to the
 * repository's close operation and returns its boolean result, without passing the cancellation
 * token.
 */
using Application.Abstractions.EntityRepositories.Periods;
using MediatR;

namespace Application.Handlers.Queries.Periods;
public record PeriodCloseCommand(long PeriodId) : IRequest<bool>;

public class PeriodCloseCommandHandler
    : IRequestHandler<PeriodCloseCommand, bool>
{
    private readonly IReconcilePeriodRepository _repository;

    public PeriodCloseCommandHandler(IReconcilePeriodRepository repository)
    {
        _repository = repository;
    }

    public async Task<bool> Handle(
        PeriodCloseCommand request,
        CancellationToken cancellationToken)
    {
        return await _repository.PeriodCloseAsync(request.PeriodId);
    }
}
