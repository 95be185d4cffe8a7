/*
 * Fetches the state list from an HTTP endpoint through the generic HTTP client service and turns
 * the outcome into an ErrorOr result: either the list, a not-found error, or a database error.
 */
using Application.Abstractions.Messaging;
using Domain.External.Dtos.States;
using ErrorOr;
using SharedKernel.Errors;
using SharedKernel.Helpers.GenericHttpClientService;

namespace Application.Handlers.Queries.States.GetStateList;

internal sealed class GetStateListQueryHandler : IQueryHandler<GetStateListQuery, List<StateDto>>
{
    private readonly IGenericHttpClientHandlerService _httpClientHandlerService;
    public GetStateListQueryHandler(IGenericHttpClientHandlerService _httpClientHandlerService)
    {
        this._httpClientHandlerService = _httpClientHandlerService;
    }
    public async Task<ErrorOr<List<StateDto>>> Handle(GetStateListQuery query, CancellationToken cancellationToken)
    {
        try
        {
            var state = await _httpClientHandlerService.GetAsync<List<StateDto>>(
                "/api/v1/PayerRegistration/get-state-lists",
                string.Empty
            );

            // A null or empty response both become a NotFound error, so callers never receive an
            // empty list as success.
            if(state==null || state.Count==0)
            {
                return Common.NotFound("State", "No state found");
            }
            // A non-empty list converts implicitly into a successful ErrorOr.
            return state;

        }
        catch (Azure.RequestFailedException ex)
        {
            // Azure request failures and any other exception end up as the same DatabaseError,
            // which carries the exception's full ToString text.
            return Infrastructure.DatabaseError("Failed to process request GetStateList", ex.ToString());
        }
        catch (Exception ex)
        {
           
            return Infrastructure.DatabaseError("Failed to process request GetStateList", ex.ToString());
        }
    }
}
