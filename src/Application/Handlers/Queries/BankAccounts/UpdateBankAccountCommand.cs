/*
 * Maps an update DTO onto a new BankAccount entity, hands it to the repository's update, and
 * reports the outcome as a boolean.
 */
using Application.Abstractions.EntityRepositories.Bank;
using Domain.Application.Entities.Banking;
using Domain.External.Dtos.BankAccount;
using MediatR;

namespace Application.Handlers.Queries.BankAccounts;
public record UpdateBankAccountCommand(UpdateBankAccountDto Request) : IRequest<bool>;

public class UpdateBankAccountCommandHandler(
    IBankAccountRepository repository) : IRequestHandler<UpdateBankAccountCommand, bool>
{
    public async Task<bool> Handle(UpdateBankAccountCommand request, 
        CancellationToken cancellationToken)
    {
        // Every field is copied from the DTO except CreatedAt, which takes the server's local
        // current time instead of a DTO value.
        var bankAccount = new BankAccount
        {
            AccountId = request.Request.AccountId,
            AccountNumber = request.Request.AccountNumber,
            AccountHolderName = request.Request.AccountHolderName,
            MerchantCode = request.Request.MerchantCode,
            CurrencyID = request.Request.CurrencyID,
            Code = request.Request.Code,
            BankCode = request.Request.BankCode,
            CreatedBy = request.Request.CreatedBy,
            CreatedAt = DateTime.Now,
            IsActive = request.Request.IsActive
        };
        var updated = await repository.UpdateAsync(bankAccount);
        // True whenever the repository returns any non-null result, and false when it returns
        // null.
        return updated != null;
    }
}
