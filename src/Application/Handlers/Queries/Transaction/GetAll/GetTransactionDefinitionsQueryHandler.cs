/*
 * Answers a parameterless MediatR request by loading every transaction definition from the
 * repository, copying each one field by field into a DTO, and wrapping the list in a successful
 * Response. No filtering, paging or failure branch exists here, so an empty repository yields an
 * empty list still flagged as successful.
 */
using Application.Abstractions.EntityRepositories.Transaction;
using Application.Helper;

using Domain.External.Dtos.Transaction;

using MediatR;


namespace Application.Handlers.Queries.Transaction.GetAll;
public record GetTransactionDefinitionsQuery : IRequest<Response<IReadOnlyList<TransactionDefinitionDto>>>;

public class GetTransactionDefinitionsQueryHandler : IRequestHandler<GetTransactionDefinitionsQuery, Response<IReadOnlyList<TransactionDefinitionDto>>>
{
    private readonly ITransactionDefinitionRepository _repository;

    public GetTransactionDefinitionsQueryHandler(ITransactionDefinitionRepository repository)
    {
        _repository = repository;
    }

    public async Task<Response<IReadOnlyList<TransactionDefinitionDto>>> Handle(GetTransactionDefinitionsQuery request, CancellationToken cancellationToken)
    {
        var items = await _repository.GetAllAsync();
        // ToList materialises the projection once, so the Response holds a fixed list rather than
        // a lazy sequence that would re-run the Select each time it is enumerated.
        var dtos = items.Select(x => new TransactionDefinitionDto
        {
            TransID = x.TransID,
            Description = x.Description,
            TypeCode = x.TypeCode,
            ElementCategoryID = x.ElementCategoryID,
            CreatedBy = x.CreatedBy,
            CreatedAt = x.CreatedAt,
            IsActive = x.IsActive,
           
        }).ToList();

        return new Response<IReadOnlyList<TransactionDefinitionDto>>(dtos, true, "Transaction definitions retrieved successfully");
    }
}
