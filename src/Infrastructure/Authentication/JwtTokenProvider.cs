/*
 * Builds an HMAC-SHA256 JWT carrying sub, email and role claims, and pairs it with a random
 * refresh token. Configuration is read on each call, so changed settings apply to the next token.
 * SigningKey is static and internal, so code elsewhere in the assembly can build the same key.
 */
using System.Security.Claims;
using System.Security.Cryptography;
using System.Text;
using Application.Abstractions.Authentication.Custom;
using Domain.Application.Dtos;
using Microsoft.Extensions.Configuration;
using Microsoft.IdentityModel.JsonWebTokens;
using Microsoft.IdentityModel.Tokens;

namespace Infrastructure.Authentication;

/// <summary>
/// Signs tokens with the key, issuer, audience and lifetimes of the Jwt settings section.
/// </summary>
internal sealed class JwtTokenProvider(IConfiguration configuration) : IJwtTokenProvider
{
    public TokenResponse CreateToken(TokenRequest request)
    {
        // GetValue<int> gives 0 when the setting is missing, and the token then expires at once. A
        // setting of 60 gives an expiry 60 minutes from now.
        var expiresAt = DateTime.UtcNow.AddMinutes(configuration.GetValue<int>("Jwt:ExpirationInMinutes"));
        var token = new JsonWebTokenHandler().CreateToken(new SecurityTokenDescriptor
        {
            Subject = new ClaimsIdentity(
            [
                new Claim(JwtRegisteredClaimNames.Sub, request.Id),
                new Claim(JwtRegisteredClaimNames.Email, request.Email ?? string.Empty),
                new Claim("role", request.Role ?? string.Empty)
            ]),
            Expires = expiresAt,
            Issuer = configuration["Jwt:Issuer"],
            Audience = configuration["Jwt:Audience"],
            SigningCredentials = new SigningCredentials(SigningKey(configuration), SecurityAlgorithms.HmacSha256)
        });

        return new TokenResponse
        {
            Token = token,
            ExpiresAt = expiresAt,
            RefreshToken = Convert.ToBase64String(RandomNumberGenerator.GetBytes(32)),
            RefreshTokenExpiresAt = DateTime.UtcNow.AddDays(configuration.GetValue<int>("Jwt:RefreshTokenExpirationInDays"))
        };
    }

    /// <summary>
    /// The key is the secret's UTF-8 bytes. A missing Jwt:Secret makes GetBytes throw
    /// ArgumentNullException despite the null-forgiving operator.
    /// </summary>
    internal static SymmetricSecurityKey SigningKey(IConfiguration configuration) =>
        new(Encoding.UTF8.GetBytes(configuration["Jwt:Secret"]!));
}
