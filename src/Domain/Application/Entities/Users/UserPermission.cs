namespace Domain.Application.Entities.Users;

/// <summary>
/// Links a permission to a user or, where UserId holds a role's id, to a role.
/// </summary>
public class UserPermission
{
    public long Id { get; set; }
    public string UserId { get; set; } = string.Empty;
    public string PermissionId { get; set; } = string.Empty;
    public bool IsActive { get; set; }
    public DateTime CreatedAt { get; set; }
    public string? CreatedBy { get; set; }
}
