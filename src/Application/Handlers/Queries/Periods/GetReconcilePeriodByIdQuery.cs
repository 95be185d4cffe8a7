/*
 * Pairs a query carrying a period id with a handler that returns the repository's result for that
 * id unchanged. The handler does not check for a missing period, so whatever the repository yields
 * for an unknown id reaches the caller.
 */
using Application.Abstractions.EntityRepositories.Periods;
using Domain.Application.Entities.Reconciliation;
using MediatR;

namespace Application.Handlers.Queries.Periods;
public record GetReconcilePeriodByIdQuery(long PeriodId) : IRequest<ReconcilePeriod>;

public class GetReconcilePeriodByIdQueryHandler
    : IRequestHandler<GetReconcilePeriodByIdQuery, ReconcilePeriod>
{
    private readonly IReconcilePeriodRepository _repository;

    public GetReconcilePeriodByIdQueryHandler(IReconcilePeriodRepository repository)
    {
        _repository = repository;
    }

    public async Task<ReconcilePeriod> Handle(
        GetReconcilePeriodByIdQuery request,
        CancellationToken cancellationToken)
    {
        return await _repository.GetByIdAsync(request.PeriodId);
    }
}
