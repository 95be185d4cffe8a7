using System.Net;
using System.Net.Http.Json;
using System.Text.Json;

namespace ReconciliationPro.Tests;

[Collection(nameof(ApiCollection))]
public sealed class UserTests(ApiFactory factory)
{
    [Fact]
    public async Task Register_answers_the_user_and_refuses_a_short_password_a_taken_email_and_an_unknown_role()
    {
        var roleId = await factory.CreateRoleAsync();
        var email = ApiFactory.NewEmail();

        var registered = await factory.RegisterAsync(email, "secret1", roleId);
        Assert.Equal(email, (await registered.Content.ReadFromJsonAsync<JsonElement>()).GetProperty("data").GetProperty("email").GetString());

        Assert.Equal(HttpStatusCode.BadRequest, (await factory.RegisterAsync(ApiFactory.NewEmail(), "abc", roleId)).StatusCode);
        Assert.Equal(HttpStatusCode.Conflict, (await factory.RegisterAsync(email, "secret1", roleId)).StatusCode);
        Assert.Equal(HttpStatusCode.NotFound, (await factory.RegisterAsync(ApiFactory.NewEmail(), "secret1", "no-such-role")).StatusCode);
    }

    [Fact]
    public async Task Login_answers_a_token_with_permissions_and_refuses_a_wrong_password_and_a_role_without_permission()
    {
        var email = ApiFactory.NewEmail();
        await factory.RegisterAsync(email, "secret1", await factory.CreateRoleAsync());

        var login = await (await factory.LoginAsync(email, "secret1")).Content.ReadFromJsonAsync<JsonElement>();
        Assert.False(string.IsNullOrEmpty(login.GetProperty("data").GetProperty("token").GetString()));
        Assert.Equal("HOME", login.GetProperty("data").GetProperty("permissions")[0].GetProperty("permissionCode").GetString());

        Assert.Equal(HttpStatusCode.Unauthorized, (await factory.LoginAsync(email, "wrong1")).StatusCode);

        var bare = ApiFactory.NewEmail();
        await factory.RegisterAsync(bare, "secret1", await factory.CreateRoleAsync(withPermission: false));
        Assert.Equal(HttpStatusCode.NotFound, (await factory.LoginAsync(bare, "secret1")).StatusCode);
    }

    [Fact]
    public async Task Profile_is_read_and_updated_by_its_owner_only()
    {
        var (client, userId, email) = await factory.SignInAsync();
        var other = await factory.SignInAsync();

        Assert.Equal(HttpStatusCode.OK, (await client.PostAsJsonAsync("api/v1/users/update-user-profile",
            new { email, firstName = "Chidi", lastName = "Eze" })).StatusCode);
        var profile = await client.GetFromJsonAsync<JsonElement>($"api/v1/users/get-user-by-userId?userId={userId}");
        Assert.Equal("Chidi", profile.GetProperty("firstName").GetString());
        Assert.Equal("Eze", profile.GetProperty("lastName").GetString());
        Assert.Equal(HttpStatusCode.NotFound, (await client.PostAsJsonAsync("api/v1/users/update-user-profile",
            new { email = ApiFactory.NewEmail(), firstName = "No", lastName = "One" })).StatusCode);

        Assert.Equal(HttpStatusCode.Unauthorized, (await client.GetAsync($"api/v1/users/get-user-by-userId?userId={other.UserId}")).StatusCode);
        Assert.Equal(HttpStatusCode.Unauthorized, (await factory.CreateClient().GetAsync($"api/v1/users/get-user-by-userId?userId={userId}")).StatusCode);

        Assert.Equal(email, (await client.GetFromJsonAsync<JsonElement>($"api/v1/users/get-user-by-email?email={email}")).GetProperty("email").GetString());
        Assert.Equal(HttpStatusCode.Unauthorized, (await client.GetAsync($"api/v1/users/get-user-by-email?email={other.Email}")).StatusCode);
    }

    [Fact]
    public async Task User_lists_page_through_users_and_show_app_users_with_their_roles()
    {
        var (client, _, email) = await factory.SignInAsync();
        await factory.SignInAsync();

        async Task<JsonElement> Page(int skip) => await (await client.PostAsJsonAsync("api/v1/users/get-all-users",
            new { loadOptions = new { skip, take = 1 } })).Content.ReadFromJsonAsync<JsonElement>();
        Assert.Equal(HttpStatusCode.Unauthorized, (await factory.CreateClient().PostAsJsonAsync("api/v1/users/get-all-users",
            new { loadOptions = new { skip = 0, take = 1 } })).StatusCode);
        var first = await Page(0);
        var second = await Page(1);
        Assert.Equal(1, first.GetArrayLength());
        Assert.Equal(1, second.GetArrayLength());
        Assert.NotEqual(first[0].GetProperty("id").GetString(), second[0].GetProperty("id").GetString());

        var appUsers = await (await client.PostAsync("api/v1/users/get-all-app-users", null)).Content.ReadFromJsonAsync<JsonElement>();
        var mine = appUsers.EnumerateArray().Single(u => u.GetProperty("emailAddress").GetString() == email);
        Assert.StartsWith("Role", mine.GetProperty("role")[0].GetString());
    }

    [Fact]
    public async Task Roles_are_created_renamed_listed_and_deleted()
    {
        var (client, _, _) = await factory.SignInAsync();
        var name = $"Auditor{Guid.NewGuid():N}";

        Assert.Equal(HttpStatusCode.OK, (await client.PostAsJsonAsync("api/v1/create-role", new { roleName = name })).StatusCode);
        Assert.Equal(HttpStatusCode.Conflict, (await client.PostAsJsonAsync("api/v1/create-role", new { roleName = name })).StatusCode);
        var roleId = factory.Db(db => db.Roles.Single(r => r.Name == name).Id);

        Assert.Equal(HttpStatusCode.Unauthorized, (await factory.CreateClient().PostAsJsonAsync("api/v1/update-role", new { roleId, roleName = "Anonymous" })).StatusCode);
        Assert.Equal(HttpStatusCode.OK, (await client.PostAsJsonAsync("api/v1/update-role", new { roleId, roleName = name + "X" })).StatusCode);
        var roles = await (await client.PostAsync("api/v1/get-all-roles", null)).Content.ReadFromJsonAsync<JsonElement>();
        Assert.Contains(roles.EnumerateArray(), r => r.GetProperty("id").GetString() == roleId && r.GetProperty("name").GetString() == name + "X");

        Assert.Equal(HttpStatusCode.Unauthorized, (await factory.CreateClient().PostAsJsonAsync("api/v1/delete-role", new { roleId })).StatusCode);
        Assert.Equal(HttpStatusCode.OK, (await client.PostAsJsonAsync("api/v1/delete-role", new { roleId })).StatusCode);
        Assert.Equal(HttpStatusCode.NotFound, (await client.PostAsJsonAsync("api/v1/delete-role", new { roleId })).StatusCode);
    }

    [Fact]
    public async Task Permissions_are_created_updated_linked_to_roles_and_deleted()
    {
        var (client, userId, _) = await factory.SignInAsync();
        var roleId = await factory.CreateRoleAsync(withPermission: false);
        var source = await factory.CreateRoleAsync(withPermission: false);
        foreach (var code in new[] { "A", "B" })
        {
            await client.PostAsJsonAsync("api/v1/create-permision", ApiFactory.Permission(source, code));
        }

        var stored = factory.Db(db => db.Permissions.Where(p => p.RoleId == source).ToDictionary(p => p.PermissionCode!, p => p));
        Assert.Equal("A.js", stored["A"].MenuFileName);
        Assert.Equal("Main", stored["A"].SectionName);

        async Task<string[]> Codes(string role) =>
            (await (await client.PostAsync($"api/v1/get-all-permissions?roleid={role}", null)).Content.ReadFromJsonAsync<JsonElement>())
            .EnumerateArray().Select(p => p.GetProperty("permissionCode").GetString()!).Order().ToArray();

        await client.PostAsJsonAsync("api/v1/update-role-permissions", new { roleId, permissionIds = new[] { stored["A"].PermissionId } });
        Assert.Equal(["A"], await Codes(roleId));
        await client.PostAsJsonAsync("api/v1/update-role-permissions", new { roleId, permissionIds = new[] { stored["B"].PermissionId } });
        Assert.Equal(["B"], await Codes(roleId));

        var update = new
        {
            permissionId = stored["A"].PermissionId, permissionUrl = "/a2", permissionName = "A2", sectionName = "Main",
            parentPermissionCode = "", permissionCode = "A", menuFileName = "a2.js", imgClass = "i", sectionImgClass = "s",
            permissionOrder = 2, roleId = source
        };
        Assert.Equal(HttpStatusCode.Unauthorized, (await factory.CreateClient().PostAsJsonAsync("api/v1/update-permision", update)).StatusCode);
        Assert.Equal(HttpStatusCode.OK, (await client.PostAsJsonAsync("api/v1/update-permision", update)).StatusCode);
        Assert.Equal("a2.js", factory.Db(db => db.Permissions.Single(p => p.PermissionId == update.permissionId).MenuFileName));

        var mine = await client.GetFromJsonAsync<JsonElement>($"api/v1/users/get-user-permissions?userId={userId}");
        Assert.Equal("HOME", mine[0].GetProperty("permissionCode").GetString());

        Assert.Equal(HttpStatusCode.OK, (await client.PostAsJsonAsync("api/v1/delete-permision", new { permissionId = update.permissionId })).StatusCode);
        Assert.Equal(HttpStatusCode.NotFound, (await client.PostAsJsonAsync("api/v1/delete-permision", new { permissionId = update.permissionId })).StatusCode);
    }
}
