using System.Security.Claims;
using Application.Abstractions.Authentication.Custom;
using Application.Abstractions.Authentication.KeyCloak;
using Microsoft.AspNetCore.Http;
using Microsoft.IdentityModel.JsonWebTokens;

namespace Infrastructure.Authentication;

internal sealed class UserContext(IHttpContextAccessor httpContextAccessor) : IUserContext
{
    public Guid UserId => Guid.Parse(httpContextAccessor.HttpContext!.User.FindFirstValue(JwtRegisteredClaimNames.Sub)!);

    public string? Email => httpContextAccessor.HttpContext?.User.FindFirstValue(JwtRegisteredClaimNames.Email);
}

/// <summary>
/// Keycloak, a sign-in service, is not rebuilt here: nothing calls a member of IKeyCloakService, and
/// this empty class only lets GetPasswordHandler be built.
/// </summary>
internal sealed class KeyCloakService : IKeyCloakService;
