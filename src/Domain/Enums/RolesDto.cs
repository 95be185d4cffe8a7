namespace Domain.Enums;

/// <summary>
/// Kinds of user that CreateAdminUserCommand makes: BIRAD an admin, BIRRP a report user.
/// </summary>
public enum RolesDto
{
    BIRAD,
    BIRRP
}
