/*
 * Serves the element category request by returning the repository's list inside a successful
 * response, with no transformation or error handling.
 */
using Application.Abstractions.EntityRepositories.Bank;
using Application.Helper;
using Domain.External.Dtos.Bank;
using MediatR;

namespace Application.Handlers.Queries.Bank;

public sealed class GetElementCategoryListQueryHandler
    : IRequestHandler<GetElementCategoryListQuery, Response<IReadOnlyList<ElementCategoryListDto>>>
{
    private readonly IElementCategoryRepository _repository;

    public GetElementCategoryListQueryHandler(IElementCategoryRepository repository)
    {
        _repository = repository;
    }

    public async Task<Response<IReadOnlyList<ElementCategoryListDto>>> Handle(GetElementCategoryListQuery request, CancellationToken cancellationToken)
    {
        // Whatever list comes back is accepted, so an empty result still produces a success
        // response with the same message.
        var lists = await _repository.GetElementCategoryAsync(cancellationToken);

        return new Response<IReadOnlyList<ElementCategoryListDto>>(lists, true, "Banks Element Type retrieved successfully");
    }
}
