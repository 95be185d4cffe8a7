/*
 * Looks up one transaction definition by its numeric id through the repository and maps it to a
 * DTO, returning null when nothing is found so the caller decides how to report absence.
 */
using Application.Abstractions.EntityRepositories.Transaction;

using Domain.External.Dtos.Transaction;

using MediatR;

namespace Application.Handlers.Queries.Transaction.GetById;

public record GetTransactionDefinitionByIdQuery(int Id) : IRequest<TransactionDefinitionDto?>;

public class GetTransactionDefinitionByIdQueryHandler : IRequestHandler<GetTransactionDefinitionByIdQuery, TransactionDefinitionDto?>
{
    private readonly ITransactionDefinitionRepository _repository;

    public GetTransactionDefinitionByIdQueryHandler(ITransactionDefinitionRepository repository)
    {
        _repository = repository;
    }

    public async Task<TransactionDefinitionDto?> Handle(GetTransactionDefinitionByIdQuery request, CancellationToken cancellationToken)
    {
        var td = await _repository.GetByIdAsync(request.Id);
        if (td == null) return null;

        // Same field-by-field mapping as the get-all handler, so a field added to the DTO has to
        // be added in both places.
        return new TransactionDefinitionDto
        {
            TransID = td.TransID,
            Description = td.Description,
            TypeCode = td.TypeCode,
            ElementCategoryID = td.ElementCategoryID,
            CreatedBy = td.CreatedBy,
            CreatedAt = td.CreatedAt,
            IsActive = td.IsActive,
        };
    }
}
