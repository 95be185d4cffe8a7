/*
 * Handles a MediatR update request by building a fresh TransactionDefinition from the DTO, keyed
 * by its TransID, and handing it to the repository. The outcome is reduced to a bool: true when
 * the repository returns an object, false when it returns null.
 */
using Application.Abstractions.EntityRepositories.Transaction;
using Application.Handlers.Queries.Transaction.GetAll;

using Domain.Application.Entities.Reconciliation;
using Domain.External.Dtos.Transaction;

using MediatR;

namespace Application.Handlers.Queries.Transaction.Update;

public record UpdateTransactionDefinitionQuery(UpdateTransactionDefinitionDto updaterequest) : IRequest<bool>;

public class UpdateTransactionDefinitionQueryHandler : IRequestHandler<UpdateTransactionDefinitionQuery, bool>
{
    private readonly ITransactionDefinitionRepository _repository;

    public UpdateTransactionDefinitionQueryHandler(ITransactionDefinitionRepository repository)
    {
        _repository = repository;
    }

    public async Task<bool> Handle(UpdateTransactionDefinitionQuery request, CancellationToken cancellationToken)
    {
        // A new entity is built instead of loading the stored one, so every mapped field,
        // CreatedBy included, comes from the request as sent.
        var definition = new TransactionDefinition
        {
            TransID = request.updaterequest.TransID,
            Description = request.updaterequest.Description,
            TypeCode = request.updaterequest.TypeCode,
            ElementCategoryID = request.updaterequest.ElementCategoryID,
            CreatedBy = request.updaterequest.CreatedBy,
            CreatedAt = DateTime.Now,
            IsActive = request.updaterequest.IsActive,
        };
        return await _repository.UpdateAsync(definition) != null;
    }
}
