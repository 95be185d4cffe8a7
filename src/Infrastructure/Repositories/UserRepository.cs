/*
 * Reads and marks changes to users and roles. Lookups by e-mail, user name and role name compare
 * upper-cased values with Identity's normalized columns. Password checks go through Identity's
 * UserManager or SignInManager, or through the app's own hasher.
 */
using System.Linq.Expressions;
using Application.Abstractions.Authentication.Custom;
using Application.Abstractions.EntityRepositories.Users;
using Domain.Application.Entities.Users;
using Infrastructure.Data;
using Microsoft.AspNetCore.Identity;
using Microsoft.EntityFrameworkCore;

namespace Infrastructure.Repositories;

/// <summary>
/// Users and roles over Identity's tables; the unit of work saves what this marks.
/// </summary>
internal sealed class UserRepository(
    ApplicationDbContext context,
    UserManager<User> userManager,
    SignInManager<User> signInManager,
    IPasswordHasher passwordHasher) : IUserRespository
{
    /// <summary>
    /// The role link takes user.Id as it is at this point, so the Id must be set before the call; a
    /// null roleId adds the user without a role.
    /// </summary>
    public async Task AddAsync(User user, string? roleId, CancellationToken cancellationToken)
    {
        await context.Users.AddAsync(user, cancellationToken);
        if (roleId is not null)
        {
            context.UserRoles.Add(new IdentityUserRole<string> { UserId = user.Id, RoleId = roleId });
        }
    }

    /// <summary>
    /// The user is found by the e-mail on the incoming object, and only FirstName and LastName are
    /// copied; the call throws when no user has that e-mail.
    /// </summary>
    public async Task UpdateAsync(User user, CancellationToken cancellationToken)
    {
        var stored = await GetByEmailAsync(user.Email!, cancellationToken)
            ?? throw new InvalidOperationException($"No user has the e-mail {user.Email}.");
        stored.FirstName = user.FirstName;
        stored.LastName = user.LastName;
    }

    public Task<User?> GetByEmailAsync(string email, CancellationToken cancellationToken = default) =>
        context.Users.FirstOrDefaultAsync(u => u.NormalizedEmail == email.ToUpperInvariant(), cancellationToken);

    /// <summary>
    /// This and the next two methods run the same query as GetByEmailAsync.
    /// </summary>
    public Task<User?> FindUserAsync(string email, CancellationToken cancellationToken) => GetByEmailAsync(email, cancellationToken);

    public Task<User?> GetByUserEmailAsync(string email, CancellationToken cancellationToken) => GetByEmailAsync(email, cancellationToken);

    public Task<User?> GetUserDetailsByEmailAsync(string email, CancellationToken cancellationToken) => GetByEmailAsync(email, cancellationToken);

    public Task<User?> GetByIdAsync(string id, CancellationToken cancellationToken) =>
        context.Users.FirstOrDefaultAsync(u => u.Id == id, cancellationToken);

    public Task<User?> GetByVerificationTokenAsync(string verificationToken, CancellationToken cancellationToken) =>
        context.Users.FirstOrDefaultAsync(u => u.VerificationToken == verificationToken, cancellationToken);

    public Task<bool> GetAnyByUserEmailAsync(string email, CancellationToken cancellationToken) =>
        context.Users.AnyAsync(u => u.NormalizedEmail == email.ToUpperInvariant(), cancellationToken);

    public Task<bool> GetAnyByUserNameAsync(string userName, CancellationToken cancellationToken) =>
        context.Users.AnyAsync(u => u.NormalizedUserName == userName.ToUpperInvariant(), cancellationToken);

    /// <summary>
    /// Pages start at 1: page 3 of size 10 skips 20 rows and takes 10. The Id tie-break keeps the
    /// order stable for users with the same CreatedAt.
    /// </summary>
    public Task<List<User>> GetPagedAsync(int pageNumber, int pageSize) =>
        context.Users.OrderBy(u => u.CreatedAt).ThenBy(u => u.Id)
            .Skip((pageNumber - 1) * pageSize).Take(pageSize).ToListAsync();

    /// <summary>
    /// Returns an unexecuted query that the caller can extend and run; rows it loads are tracked by
    /// the shared context.
    /// </summary>
    public IQueryable<User> Get(Expression<Func<User, bool>> predicate) => context.Users.Where(predicate);

    public Task<bool> CheckPasswordAsync(User user, string password) => userManager.CheckPasswordAsync(user, password);

    // A JWT API sets no cookie: only the password is checked.
    public Task<SignInResult> PasswordSignInAsync(User user, string password, bool isPersistent, bool lockoutOnFailure) =>
        signInManager.CheckPasswordSignInAsync(user, password, lockoutOnFailure);

    /// <summary>
    /// Uses the app's own hasher, which only reports Success or Failed and never counts failures or
    /// checks lockout.
    /// </summary>
    public SignInResult VerifyPassword(User user, string password) =>
        passwordHasher.VerifyPassword(user, password) ? SignInResult.Success : SignInResult.Failed;

    public Task<IdentityRole?> GetRoleByIdAsync(string roleId) =>
        context.Roles.FirstOrDefaultAsync(r => r.Id == roleId);

    public Task<IdentityRole?> GetRoleByNameAsync(string roleName) =>
        context.Roles.FirstOrDefaultAsync(r => r.NormalizedName == roleName.ToUpperInvariant());

    public Task<List<IdentityRole>> GetAllRoleAsync() => context.Roles.ToListAsync();

    public Task CreateRole(string roleName)
    {
        // Adding through the context skips RoleManager, so the normalized name is set here to keep
        // name lookups working.
        context.Roles.Add(new IdentityRole(roleName) { NormalizedName = roleName.ToUpperInvariant() });
        return Task.CompletedTask;
    }

    public async Task UpdateRole(string roleId, string roleName)
    {
        // Throws for an unknown id; DeleteRole below ignores an unknown id instead.
        var role = await GetRoleByIdAsync(roleId) ?? throw new InvalidOperationException($"No role has the id {roleId}.");
        role.Name = roleName;
        role.NormalizedName = roleName.ToUpperInvariant();
    }

    public async Task DeleteRole(string roleId)
    {
        if (await GetRoleByIdAsync(roleId) is { } role)
        {
            context.Roles.Remove(role);
        }
    }
}
