/*
 * Application-side access to Identity users and roles. It finds users by e-mail, id, user name or
 * verification token, pages them, exposes an open query, checks passwords through Identity and
 * manages roles.
 */
using System.Linq.Expressions;
using Domain.Application.Entities.Users;
using Microsoft.AspNetCore.Identity;

namespace Application.Abstractions.EntityRepositories.Users;

/// <summary>
/// Users and roles. Adds, updates and role changes are saved by the unit of work.
/// </summary>
public interface IUserRespository
{
    /// <summary>
    /// roleId is nullable, so a user may be added without a role link. RegisterUserCommandHandler
    /// always passes a role it has just found with GetRoleByIdAsync.
    /// </summary>
    Task AddAsync(User user, string? roleId, CancellationToken cancellationToken);

    Task UpdateAsync(User user, CancellationToken cancellationToken);

    Task<User?> FindUserAsync(string email, CancellationToken cancellationToken);

    Task<User?> GetByEmailAsync(string email, CancellationToken cancellationToken = default);

    Task<User?> GetByUserEmailAsync(string email, CancellationToken cancellationToken);

    Task<User?> GetUserDetailsByEmailAsync(string email, CancellationToken cancellationToken);

    Task<User?> GetByIdAsync(string id, CancellationToken cancellationToken);

    /// <summary>
    /// Matches User.VerificationToken, the value that ValidateTransactionAndSendMail replaces and
    /// mails.
    /// </summary>
    Task<User?> GetByVerificationTokenAsync(string verificationToken, CancellationToken cancellationToken);

    /// <summary>
    /// True when any user already has the e-mail. RegisterUserCommandHandler answers Conflict on
    /// true.
    /// </summary>
    Task<bool> GetAnyByUserEmailAsync(string email, CancellationToken cancellationToken);

    Task<bool> GetAnyByUserNameAsync(string userName, CancellationToken cancellationToken);

    Task<List<User>> GetPagedAsync(int pageNumber, int pageSize);

    /// <summary>
    /// The query is not run until the caller enumerates it, so callers can add filtering or paging
    /// first.
    /// </summary>
    IQueryable<User> Get(Expression<Func<User, bool>> predicate);

    Task<bool> CheckPasswordAsync(User user, string password);

    /// <summary>
    /// Returns Identity's SignInResult. With lockoutOnFailure set, a wrong password counts toward
    /// lockout.
    /// </summary>
    Task<SignInResult> PasswordSignInAsync(User user, string password, bool isPersistent, bool lockoutOnFailure);

    SignInResult VerifyPassword(User user, string password);

    Task<IdentityRole?> GetRoleByIdAsync(string roleId);

    Task<IdentityRole?> GetRoleByNameAsync(string roleName);

    Task<List<IdentityRole>> GetAllRoleAsync();

    Task CreateRole(string roleName);

    Task UpdateRole(string roleId, string roleName);

    Task DeleteRole(string roleId);
}
