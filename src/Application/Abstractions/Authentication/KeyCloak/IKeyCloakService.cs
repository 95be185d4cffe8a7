namespace Application.Abstractions.Authentication.KeyCloak;

/// <summary>
/// The Keycloak sign-in service. Nothing calls a member of it yet; GetPasswordHandler takes it.
/// </summary>
public interface IKeyCloakService;
