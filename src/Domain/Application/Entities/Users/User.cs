/*
 * An Identity user extended with profile, verification and password-state fields, stored by
 * IdentityDbContext<User>. RegisterUserCommandHandler sets Verified at once and gives a fresh
 * VerificationToken. ValidateTransactionAndSendMail later replaces that token, and a reset sets
 * Verified again.
 */
using Microsoft.AspNetCore.Identity;

namespace Domain.Application.Entities.Users;

public class User : IdentityUser
{
    public string? IdentityId { get; set; }
    public string? FirstName { get; set; }
    public string? LastName { get; set; }
    public string? OtherNames { get; set; }
    public string? ProfilePicture { get; set; }
    public string? VerificationToken { get; set; }
    public DateTime? Verified { get; set; }
    public DateTime? PasswordReset { get; set; }
    public bool PasswordExpired { get; set; }
    public bool MustChangePassword { get; set; }
    public bool IsDeleted { get; set; }
    public bool IsLocked { get; set; }
    public int UserNameChangeLimit { get; set; }
    public DateTime CreatedAt { get; set; }
    public string? CreatedBy { get; set; }
}
