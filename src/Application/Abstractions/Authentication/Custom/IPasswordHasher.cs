/*
 * Hashes a user's password and checks a given password against that user's stored hash.
 */
using Domain.Application.Entities.Users;

namespace Application.Abstractions.Authentication.Custom;

public interface IPasswordHasher
{
    string HashPassword(User user, string password);

    bool VerifyPassword(User user, string password);
}
