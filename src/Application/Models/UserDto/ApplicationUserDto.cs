/*
 * A user's e-mail, role names and enabled date; Role starts empty.
 */
namespace Application.Models.UserDto;

public sealed class ApplicationUserDto
{
    public string? EmailAddress { get; set; }

    public List<string?> Role { get; set; } = [];

    public DateTime EnabledDate { get; set; }
}
