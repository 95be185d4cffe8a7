/*
 * Mirrors Permission's menu fields without RoleId or its creation fields. The permission
 * repository returns lists of it by role or by user, and UserLoginResponse carries such a list.
 */
namespace Domain.Application.Dtos;

/// <summary>
/// One permission as a menu entry.
/// </summary>
public class MenuSetup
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
}
