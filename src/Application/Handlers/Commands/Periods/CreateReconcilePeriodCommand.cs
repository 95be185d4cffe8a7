/*
 * Opens a new reconciliation period for a bank account. The command wraps a
 * CreateReconcilePeriodDto, and the handler builds a ReconcilePeriod from the account id, date
 * range and opening and closing balances. It then persists the period through the period
 * repository.
 */
using Application.Abstractions.EntityRepositories.Periods;
using Domain.Application.Entities.Reconciliation;
using Domain.External.Dtos.Periods;
using MediatR;

namespace Application.Handlers.Commands.Periods
{
    public record CreateReconcilePeriodCommand(CreateReconcilePeriodDto Request) : IRequest<long>;

    public class CreateReconcilePeriodCommandHandler : IRequestHandler<CreateReconcilePeriodCommand, long>
    {
        private readonly IReconcilePeriodRepository _repository;

        public CreateReconcilePeriodCommandHandler(IReconcilePeriodRepository repository)
        {
            _repository = repository;
        }

        /// <summary>
        /// Maps the DTO to a new period and returns its PeriodId. A new period starts open
        /// (PeriodClosed false). CreatedAt is the server's UTC time.
        /// </summary>
        public async Task<long> Handle(CreateReconcilePeriodCommand request, CancellationToken cancellationToken)
        {
            // StartDate, EndDate and both balances are copied exactly as given. No ordering or
            // range check happens here, so callers must supply a consistent date range.
            var entity = new ReconcilePeriod
            {
                PeriodName = request.Request.PeriodName,
                AccountId = request.Request.AccountId,
                StartDate = request.Request.StartDate,
                EndDate = request.Request.EndDate,
                OpeningBalance = request.Request.OpeningBalance,
                ClosingBalance = request.Request.ClosingBalance,
                CreatedBy = request.Request.CreatedBy,
                CreatedAt = DateTime.UtcNow,
                IsActive = request.Request.IsActive,
                PeriodClosed = false
            };


            // The returned PeriodId comes from the entity that CreateAsync hands back, so it is
            // whatever key the repository assigns on save.
            var result = await _repository.CreateAsync(entity);
            return result.PeriodId;
        }
    }

}
