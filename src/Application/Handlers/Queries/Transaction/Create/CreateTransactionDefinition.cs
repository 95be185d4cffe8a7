/*
 * Handles a MediatR request that builds a new transaction definition entity from the incoming DTO,
 * saves it through the repository, and replies with the stored key as a string. The handler sets
 * the creation timestamp to the current UTC time itself instead of taking it from the request.
 */
using Application.Abstractions.EntityRepositories.Transaction;

using Domain.Application.Entities.Reconciliation;
using Domain.External.Dtos.Transaction;

using MediatR;
namespace Application.Handlers.Queries.Transaction.Create;
public record CreateTransactionDefinitionQuery(CreateTransactionDefinitionDto CreateRequest) : IRequest<string>;

public class CreateTransactionDefinitionQueryHandler : IRequestHandler<CreateTransactionDefinitionQuery, string>
{
    private readonly ITransactionDefinitionRepository _repository;

    public CreateTransactionDefinitionQueryHandler(ITransactionDefinitionRepository repository)
    {
        _repository = repository;
    }

    public async Task<string> Handle(CreateTransactionDefinitionQuery request, CancellationToken cancellationToken)
    {
        var entity = new TransactionDefinition
        {
            TransID = 0L, // Let the database handle this (IDENTITY)
            Description = request.CreateRequest.Description,
            TypeCode = request.CreateRequest.TypeCode,
            ElementCategoryID = request.CreateRequest.ElementCategoryID,
            CreatedBy = request.CreateRequest.CreatedBy,
            CreatedAt = DateTime.UtcNow,
            IsActive = request.CreateRequest.IsActive
        };

        // The key is read from the object the repository returns, not from the entity built above,
        // so whatever value the store assigns is what reaches the caller.
        var created = await _repository.CreateAsync(entity);

        return created.TransID.ToString();
    }
}
