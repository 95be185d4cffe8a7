/*
 * Issues an access token and refresh token, with their expiry times, for a TokenRequest.
 */
using Domain.Application.Dtos;

namespace Application.Abstractions.Authentication.Custom;

public interface IJwtTokenProvider
{
    TokenResponse CreateToken(TokenRequest request);
}
