/*
 * Overwrites an existing bank statement with the values in an UpdateBankStatementDto. The handler
 * loads the record by BSId, copies the editable fields onto it and saves it. It returns false when
 * no record has that id and true once the update call completes.
 */
using Application.Abstractions.EntityRepositories.BankStatements;
using Domain.External.Dtos.BankStatements;
using MediatR;

namespace Application.Handlers.Commands.BankStatements
{
    public record UpdateBankStatementCommand(UpdateBankStatementDto Request) : IRequest<bool>;

    public class UpdateBankStatementCommandHandler : IRequestHandler<UpdateBankStatementCommand, bool>
    {
        private readonly IBankStatementRepository _repository;

        public UpdateBankStatementCommandHandler(IBankStatementRepository repository)
        {
            _repository = repository;
        }

        public async Task<bool> Handle(UpdateBankStatementCommand request, CancellationToken cancellationToken)
        {
            var entity = await _repository.GetByIdAsync(request.Request.BSId);
            if (entity == null) return false;

            // CreatedBy and CreatedAt are not touched, so the original creation stamp survives
            // every update. Each field mapped below is replaced unconditionally, even when the DTO
            // leaves it at its default value.
            entity.PeriodId = request.Request.PeriodId;
            entity.Date = request.Request.Date;
            entity.Debit = request.Request.Debit;
            entity.Credit = request.Request.Credit;
            entity.Balance = request.Request.Balance;
            entity.RevenueCode = request.Request.RevenueCode;
            entity.PayerName = request.Request.PayerName;
            entity.TellerNo = request.Request.TellerNo;
            entity.IsActive = request.Request.IsActive;

            await _repository.UpdateAsync(entity);
            return true;
        }
    }
}
