/*
 * Turns a CreateBankAccountDto into a stored bank account through MediatR. The command record
 * carries the DTO, and its handler copies each field onto a new entity, stamps the creation time,
 * saves it through the repository and returns the stored account's id.
 */
using Application.Abstractions.EntityRepositories.Bank;
using Domain.External.Dtos.BankAccount;
using MediatR;

namespace Application.Handlers.Commands.BankAccount
{
    public record CreateBankAccountCommand(CreateBankAccountDto Request) : IRequest<long>;

    public class CreateBankAccountCommandHandler(IBankAccountRepository repository)
        : IRequestHandler<CreateBankAccountCommand, long>
    {
        /// <summary>
        /// Maps the DTO to a new account and returns its AccountId. CreatedAt is the server's UTC time.
        /// </summary>
        public async Task<long> Handle(CreateBankAccountCommand request, CancellationToken cancellationToken)
        {
            var entity = new Domain.Application.Entities.Banking.BankAccount
            {
                AccountNumber = request.Request.AccountNumber,
                AccountHolderName = request.Request.AccountHolderName,
                MerchantCode = request.Request.MerchantCode,
                CurrencyID = request.Request.CurrencyID,
                Code = request.Request.Code,
                BankCode = request.Request.BankCode,
                CreatedBy = request.Request.CreatedBy,
                CreatedAt = DateTime.UtcNow,
                IsActive = request.Request.IsActive
            };

            // The id is read from the object that CreateAsync returns rather than from the local
            // entity, so the result depends on the repository handing back the saved record.
            var created = await repository.CreateAsync(entity);
            return created.AccountId;
        }
    }
}
