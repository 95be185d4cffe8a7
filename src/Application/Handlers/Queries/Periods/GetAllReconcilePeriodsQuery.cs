/*
 * Pairs a parameterless query with a handler that returns the repository's reconcile period
 * entities directly. Unlike the bank handlers, it uses no Response wrapper, and the cancellation
 * token is not forwarded.
 */
using Application.Abstractions.EntityRepositories.Periods;
using Domain.Application.Entities.Reconciliation;
using MediatR;

namespace Application.Handlers.Queries.Periods;
public record GetAllReconcilePeriodsQuery : IRequest<List<ReconcilePeriod>>;

public class GetAllReconcilePeriodsQueryHandler
    : IRequestHandler<GetAllReconcilePeriodsQuery, List<ReconcilePeriod>>
{
    private readonly IReconcilePeriodRepository _repository;

    public GetAllReconcilePeriodsQueryHandler(IReconcilePeriodRepository repository)
    {
        _repository = repository;
    }

    public async Task<List<ReconcilePeriod>> Handle(
        GetAllReconcilePeriodsQuery request,
        CancellationToken cancellationToken)
    {
        return await _repository.GetAllAsync();
    }
}
