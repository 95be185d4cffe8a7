/*
 * Handles the bank list request. It loads the bank entries from the repository, cuts out one fixed
 * page in memory and wraps that page in a response marked successful.
 */
using Application.Abstractions.EntityRepositories.Bank;
using Application.Helper;
using Domain.External.Dtos.Bank;
using Domain.Models;
using MediatR;

namespace Application.Handlers.Queries.Bank;

public sealed class GetBankListQueryHandler
    : IRequestHandler<GetBankListQuery, Response<PagedResult<BankListDto>>>
{
    private readonly IBankListRepository _repository;

    public GetBankListQueryHandler(IBankListRepository repository)
    {
        _repository = repository;
    }

    public async Task<Response<PagedResult<BankListDto>>> Handle(GetBankListQuery request, CancellationToken cancellationToken)
    {
        var lists = await _repository.GetBankListsAsync(cancellationToken);
        // Page number and size are fixed, so Skip((1 - 1) * 10) skips nothing and Take(10) keeps
        // the first ten entries. With 25 banks, the page holds 10 items while the total count
        // still reports 25.
        var pageNumber = 1;
        var pageSize = 10;
        var totalCount = lists.Count;

        var pagedLists = new PagedResult<BankListDto>(
            lists.Skip((pageNumber - 1) * pageSize).Take(pageSize).ToList(),
            totalCount,
            pageNumber,
            pageSize
        );

        return new Response<PagedResult<BankListDto>>(pagedLists, true, "Banks retrieved successfully");
    }
}
