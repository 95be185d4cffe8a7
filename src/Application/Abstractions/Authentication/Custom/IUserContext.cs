namespace Application.Abstractions.Authentication.Custom;

/// <summary>
/// The signed-in user of the current request, read from its bearer token.
/// </summary>
public interface IUserContext
{
    Guid UserId { get; }

    string? Email { get; }
}
