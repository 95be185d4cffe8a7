/*
 * Returns the list of transaction types for a parameterless MediatR request, passing through
 * whatever the repository produces and wrapping it in a successful Response. Unlike the definition
 * handlers, the repository here already yields DTOs, so no mapping happens in this layer.
 */
using Application.Abstractions.EntityRepositories.ElementCategory;
using Application.Abstractions.EntityRepositories.Transaction;
using Application.Helper;

using Domain.External.Dtos.Transaction;

using MediatR;
namespace Application.Handlers.Queries.Transaction.List;
public sealed record GetTransactionTypeListQuery : IRequest<Response<IReadOnlyList<TranactionTypeDto>>>;

public sealed class GetTransactionTypeListQueryHandler : IRequestHandler<GetTransactionTypeListQuery, Response<IReadOnlyList<TranactionTypeDto>>>
{
    private readonly ITransactionTypeListRepository _repository;

    public GetTransactionTypeListQueryHandler(ITransactionTypeListRepository repository)
    {
        _repository = repository;
    }

    public async Task<Response<IReadOnlyList<TranactionTypeDto>>> Handle(
        GetTransactionTypeListQuery request,
        CancellationToken cancellationToken)
    {
        // The cancellation token is forwarded, so a cancelled request can stop the repository
        // call.
        var types = await _repository.GetTransactionTypeListAsync(cancellationToken);
        return new Response<IReadOnlyList<TranactionTypeDto>>(types, true, "Transaction Type Type retrieved successfully");
    }
}
