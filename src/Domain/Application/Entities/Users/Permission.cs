namespace Domain.Application.Entities.Users;

/// <summary>
/// A menu permission of a role (RoleId); UserPermission rows link further permissions to a role or user.
/// </summary>
public class Permission
{
    public string PermissionId { get; set; } = string.Empty;
    public string? PermissionCode { get; set; }
    public string? PermissionName { get; set; }
    public string? PermissionUrl { get; set; }
    public string? ParentPermissionCode { get; set; }
    public string? SectionName { get; set; }
    public string? MenuFileName { get; set; }
    public string? ImgClass { get; set; }
    public string? SectionImgClass { get; set; }
    public int? PermissionOrder { get; set; }
    public string? RoleId { get; set; }
    public DateTime CreatedAt { get; set; }
    public string? CreatedBy { get; set; }
}
