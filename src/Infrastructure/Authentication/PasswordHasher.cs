using Application.Abstractions.Authentication.Custom;
using Domain.Application.Entities.Users;
using Microsoft.AspNetCore.Identity;

namespace Infrastructure.Authentication;

/// <summary>
/// Identity's own hasher, so that Identity's password checks accept the same hashes.
/// </summary>
internal sealed class PasswordHasher : IPasswordHasher
{
    private readonly PasswordHasher<User> _hasher = new();

    public string HashPassword(User user, string password) => _hasher.HashPassword(user, password);

    public bool VerifyPassword(User user, string password) =>
        user.PasswordHash is not null &&
        _hasher.VerifyHashedPassword(user, user.PasswordHash, password) != PasswordVerificationResult.Failed;
}
