/*
 * One page of items, with the total count and the page number and size.
 */
namespace Domain.Models;

public sealed record PagedResult<T>(IReadOnlyList<T> Items, int TotalCount, int PageNumber, int PageSize);
