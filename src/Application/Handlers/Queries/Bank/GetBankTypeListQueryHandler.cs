/*
 * Answers the bank type request by passing the repository's list into a response marked
 * successful. No paging, filtering or error handling happens here, so a repository exception
 * reaches the MediatR caller as it is.
 */
using Application.Abstractions.EntityRepositories.Bank;
using Application.Helper;
using Domain.External.Dtos.Bank;
using MediatR;

namespace Application.Handlers.Queries.Bank;

public sealed class GetBankTypeListQueryHandler
    : IRequestHandler<GetBankTypeListQuery, Response<IReadOnlyList<BankTypeListDto>>>
{
    private readonly IBankTypeListRepository _repository;

    public GetBankTypeListQueryHandler(IBankTypeListRepository repository)
    {
        _repository = repository;
    }

    public async Task<Response<IReadOnlyList<BankTypeListDto>>> Handle(GetBankTypeListQuery request, CancellationToken cancellationToken)
    {
        var lists = await _repository.GetBankTypeListsAsync(cancellationToken);

        // The result is not checked, so an empty list still returns as a success.
        return new Response<IReadOnlyList<BankTypeListDto>>(lists, true, "Bank Type retrieved successfully");
    }
}
