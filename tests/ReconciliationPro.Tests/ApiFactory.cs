using System.Net.Http.Headers;
using System.Net.Http.Json;
using System.Text.Json;
using System.Text.RegularExpressions;
using Infrastructure.Data;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Mvc.Testing;
using Microsoft.Extensions.DependencyInjection;

namespace ReconciliationPro.Tests;

/// <summary>
/// Every test class in this collection shares one ApiFactory, hence one database; tests must not
/// assume empty tables.
/// </summary>
[CollectionDefinition(nameof(ApiCollection))]
public sealed class ApiCollection : ICollectionFixture<ApiFactory>;

/// <summary>
/// The real program on a database of its own on the local PostgreSQL (created at start, dropped at
/// the end), a temporary mail pickup directory, and the registration service stand-in on Kestrel.
/// </summary>
public sealed class ApiFactory : WebApplicationFactory<Web.Api.Program>, IAsyncLifetime
{
    /// <summary>
    /// A new name each run keeps runs apart on the shared PostgreSQL server.
    /// </summary>
    private readonly string _database = $"reconciliation_test_{Guid.NewGuid():N}";
    private readonly WebApplicationFactory<Program> _registrationService;

    public ApiFactory()
    {
        File.WriteAllText(StatesFile, "[]");
        _registrationService = new WebApplicationFactory<Program>()
            .WithWebHostBuilder(builder => builder.UseSetting("StatesFile", StatesFile));
        // Port 0 takes a free port; Kestrel serves it over real HTTP for the API under test.
        _registrationService.UseKestrel(0);
        // Started here so BaseAddress holds the real port before ConfigureWebHost reads it.
        _registrationService.StartServer();
    }

    public string MailDirectory { get; } = Directory.CreateTempSubdirectory().FullName;

    public string StatesFile { get; } = Path.GetTempFileName();

    protected override void ConfigureWebHost(IWebHostBuilder builder)
    {
        // Needs PostgreSQL on localhost:5432 with these credentials; the program's EnsureCreated
        // then makes this database.
        builder.UseSetting("ConnectionStrings:Database",
            $"Host=localhost;Port=5432;Database={_database};Username=postgres;Password=postgres");
        builder.UseSetting("Email:PickupDirectory", MailDirectory);
        builder.UseSetting("RegistrationService:BaseUrl", _registrationService.ClientOptions.BaseAddress.ToString());
    }

    public T Db<T>(Func<ApplicationDbContext, T> use)
    {
        using var scope = Services.CreateScope();
        return use(scope.ServiceProvider.GetRequiredService<ApplicationDbContext>());
    }

    public static string NewEmail() => $"u{Guid.NewGuid():N}@example.com";

    /// <summary>
    /// Creates a role over HTTP, with one permission when asked, and answers its id.
    /// </summary>
    public async Task<string> CreateRoleAsync(bool withPermission = true)
    {
        var name = $"Role{Guid.NewGuid():N}";
        var client = CreateClient();
        (await client.PostAsJsonAsync("api/v1/create-role", new { roleName = name })).EnsureSuccessStatusCode();
        var roleId = Db(db => db.Roles.Single(r => r.Name == name).Id);
        if (withPermission)
        {
            (await client.PostAsJsonAsync("api/v1/create-permision", Permission(roleId, "HOME"))).EnsureSuccessStatusCode();
        }

        return roleId;
    }

    public static object Permission(string roleId, string code) => new
    {
        permissionUrl = $"/{code}", permissionName = code, sectionName = "Main", parentPermissionCode = "",
        permissionCode = code, menuFileName = $"{code}.js", imgClass = "icon", sectionImgClass = "section",
        permissionOrder = 1, roleId
    };

    public async Task<HttpResponseMessage> RegisterAsync(string email, string password, string roleId) =>
        await CreateClient().PostAsJsonAsync("api/v1/users/register",
            new { email, firstName = "Ada", lastName = "Obi", password, roleId });

    public async Task<HttpResponseMessage> LoginAsync(string email, string password) =>
        await CreateClient().PostAsJsonAsync("api/v1/users/login", new { email, password });

    /// <summary>
    /// A registered user of a role with a permission, and a client that carries their token.
    /// </summary>
    public async Task<(HttpClient Client, string UserId, string Email)> SignInAsync(string password = "secret1")
    {
        var email = NewEmail();
        (await RegisterAsync(email, password, await CreateRoleAsync())).EnsureSuccessStatusCode();
        // Expects {data:{token, user:{id}}}; a failed login makes GetProperty throw here.
        var login = await (await LoginAsync(email, password)).Content.ReadFromJsonAsync<JsonElement>();
        var client = CreateClient();
        client.DefaultRequestHeaders.Authorization =
            new AuthenticationHeaderValue("Bearer", login.GetProperty("data").GetProperty("token").GetString());
        return (client, login.GetProperty("data").GetProperty("user").GetProperty("id").GetString()!, email);
    }

    /// <summary>
    /// The body of the last mail to this address, with its quoted-printable soft breaks removed.
    /// </summary>
    public string LastMailTo(string email) =>
        Regex.Replace(
            Directory.GetFiles(MailDirectory, "*.eml").OrderBy(File.GetLastWriteTimeUtc).Select(File.ReadAllText)
                .Last(text => text.Contains($"To: {email}")),
            "=\r?\n", string.Empty);

    async Task IAsyncLifetime.InitializeAsync() => await Task.CompletedTask;

    async Task IAsyncLifetime.DisposeAsync()
    {
        Db(db => db.Database.EnsureDeleted());
        await _registrationService.DisposeAsync();
        Directory.Delete(MailDirectory, recursive: true);
        File.Delete(StatesFile);
    }
}
