/*
 * Immutable response record for a single user; each string property defaults to empty, so a field
 * left out of the initializer is an empty string rather than null.
 */
namespace Application.Handlers.Queries.Users.GetByEmail;

public sealed record UserResponse
{
    public string Id
    {
        get; init;
    } = string.Empty;

    public string Email
    {
        get; init;
    } = string.Empty;

    public string FirstName
    {
        get; init;
    } = string.Empty;

    public string LastName
    {
        get; init;
    } = string.Empty;

}
