/*
 * Sign-in shapes. TokenRequest feeds JwtTokenProvider and TokenResponse is what it returns.
 * UserLoginResponse joins those token fields with a UserProfile and the user's menu permissions,
 * and UserRolesResponse lists Identity roles.
 */
using Microsoft.AspNetCore.Identity;

namespace Domain.Application.Dtos;

public class TokenRequest
{
    /// <summary>
    /// Id becomes the token's sub claim. A null Email or Role becomes an empty claim value.
    /// </summary>
    public string Id { get; set; } = string.Empty;
    public string? Email { get; set; }
    public string? Role { get; set; }
}

public class TokenResponse
{
    public string Token { get; set; } = string.Empty;
    /// <summary>
    /// UTC, taken from Jwt:ExpirationInMinutes at creation.
    /// </summary>
    public DateTime ExpiresAt { get; set; }
    public string RefreshToken { get; set; } = string.Empty;
    public DateTime RefreshTokenExpiresAt { get; set; }
}

public class UserProfile
{
    public string Id { get; set; } = string.Empty;
    public string? IdentityId { get; set; }
    public string? Email { get; set; }
    public string? FirstName { get; set; }
    public string? LastName { get; set; }
    public string? ProfilePicture { get; set; }
    public string? RoleId { get; set; }
    public string? RoleName { get; set; }
    public bool MustChangePassword { get; set; }
    public string? PhoneNumber { get; set; }
}

public class UserLoginResponse
{
    public string Token { get; set; } = string.Empty;
    public DateTime ExpiresAt { get; set; }
    public string RefreshToken { get; set; } = string.Empty;
    public DateTime RefreshTokenExpiresAt { get; set; }
    public string? UserName { get; set; }
    public UserProfile? User { get; set; }
    public List<MenuSetup> Permissions { get; set; } = [];
}

public class UserRolesResponse
{
    public List<IdentityRole> Roles { get; set; } = [];
}
