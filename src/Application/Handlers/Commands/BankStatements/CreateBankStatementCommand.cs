/*
 * Creates one bank statement line from a CreateBankStatementDto. The handler copies the DTO's
 * period, date, amounts, payer and teller fields onto a new BankStatement, stamps CreatedAt with
 * the current UTC time, saves it through the repository and returns its BSId.
 */
using Application.Abstractions.EntityRepositories.BankStatements;
using Domain.Application.Entities.Banking;
using Domain.External.Dtos.BankStatements;
using MediatR;

namespace Application.Handlers.Commands.BankStatements
{
    public record CreateBankStatementCommand(CreateBankStatementDto BankStatement) : IRequest<long>;

    public class CreateBankStatementCommandHandler : IRequestHandler<CreateBankStatementCommand, long>
    {
        private readonly IBankStatementRepository _repository;

        public CreateBankStatementCommandHandler(IBankStatementRepository repository)
        {
            _repository = repository;
        }

        public async Task<long> Handle(CreateBankStatementCommand request, CancellationToken cancellationToken)
        {
            var entity = new BankStatement
            {
                PeriodId = request.BankStatement.PeriodId,
                Date = request.BankStatement.Date,
                Debit = request.BankStatement.Debit,
                Credit = request.BankStatement.Credit,
                Balance = request.BankStatement.Balance,
                RevenueCode = request.BankStatement.RevenueCode,
                PayerName = request.BankStatement.PayerName,
                TellerNo = request.BankStatement.TellerNo,
                CreatedBy = request.BankStatement.CreatedBy,
                CreatedAt = DateTime.UtcNow,
                IsActive = request.BankStatement.IsActive
            };

            // The value CreateAsync returns is not used, and BSId is read from the local entity
            // afterwards. The id is therefore meaningful only if saving fills the generated key
            // into this same instance.
            await _repository.CreateAsync(entity);
            return entity.BSId;
        }
    }
}
