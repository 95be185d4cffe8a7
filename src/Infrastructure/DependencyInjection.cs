/*
 * Registers the infrastructure services into the application's container, and the API calls it
 * once at startup. It sets up the PostgreSQL context, Identity's user and role services, the
 * repositories, the clock, hashing and token services, the e-mail and HTTP helpers, and JWT bearer
 * authentication. The context is scoped, so within one request every scoped repository and the
 * unit of work share one ApplicationDbContext.
 */
using Application.Abstractions.Authentication.Custom;
using Application.Abstractions.Authentication.KeyCloak;
using Application.Abstractions.Authorization;
using Application.Abstractions.Data;
using Application.Abstractions.EntityRepositories.Bank;
using Application.Abstractions.EntityRepositories.BankStatements;
using Application.Abstractions.EntityRepositories.Currency;
using Application.Abstractions.EntityRepositories.ElementCategory;
using Application.Abstractions.EntityRepositories.Periods;
using Application.Abstractions.EntityRepositories.Transaction;
using Application.Abstractions.EntityRepositories.Users;
using Application.Emailrequest;
using Application.Helper;
using Domain.Application.Entities.Users;
using Infrastructure.Authentication;
using Infrastructure.Data;
using Infrastructure.Email;
using Infrastructure.Http;
using Infrastructure.Repositories;
using Microsoft.AspNetCore.Authentication.JwtBearer;
using Microsoft.AspNetCore.Identity;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.IdentityModel.Tokens;
using SharedKernel;
using SharedKernel.Helpers.GenericHttpClientService;

namespace Infrastructure;

public static class DependencyInjection
{
    public static IServiceCollection AddInfrastructure(this IServiceCollection services, IConfiguration configuration)
    {
        // Uses the connection string named "Database"; AddDbContext gives the context a scoped
        // lifetime by default.
        services.AddDbContext<ApplicationDbContext>(options => options.UseNpgsql(configuration.GetConnectionString("Database")));
        // Provides UserManager<User> and SignInManager<User> over ApplicationDbContext's Identity
        // tables; UserRepository needs both.
        services.AddIdentityCore<User>()
            .AddRoles<IdentityRole>()
            .AddEntityFrameworkStores<ApplicationDbContext>()
            .AddSignInManager();
        // Adds a health check that passes only when the context can reach its database.
        services.AddHealthChecks().AddDbContextCheck<ApplicationDbContext>();

        services.AddScoped<IUnitOfWork, UnitOfWork>();
        services.AddScoped<IContextSeed, ContextSeed>();
        services.AddScoped<IUserRespository, UserRepository>();
        // The concrete class is registered once, and the next two interfaces resolve to it, so
        // both get the same instance within a scope.
        services.AddScoped<PermissionRepository>();
        services.AddScoped<IPermissionRepository>(sp => sp.GetRequiredService<PermissionRepository>());
        services.AddScoped<IUserPermissionRepository>(sp => sp.GetRequiredService<PermissionRepository>());
        services.AddScoped<IBankAccountRepository, BankAccountRepository>();
        services.AddScoped<IBankStatementRepository, BankStatementRepository>();
        services.AddScoped<IReconcilePeriodRepository, ReconcilePeriodRepository>();
        services.AddScoped<ITransactionDefinitionRepository, TransactionDefinitionRepository>();
        // One scoped LookupRepository serves all five lookup interfaces below.
        services.AddScoped<LookupRepository>();
        services.AddScoped<ICurrencyRepository>(sp => sp.GetRequiredService<LookupRepository>());
        services.AddScoped<IBankListRepository>(sp => sp.GetRequiredService<LookupRepository>());
        services.AddScoped<IBankTypeListRepository>(sp => sp.GetRequiredService<LookupRepository>());
        services.AddScoped<IElementCategoryRepository>(sp => sp.GetRequiredService<LookupRepository>());
        services.AddScoped<ITransactionTypeListRepository>(sp => sp.GetRequiredService<LookupRepository>());

        // These three are singletons, one instance for the whole application lifetime.
        services.AddSingleton<IDateTimeProvider, DateTimeProvider>();
        services.AddSingleton<IPasswordHasher, PasswordHasher>();
        services.AddSingleton<IJwtTokenProvider, JwtTokenProvider>();
        services.AddScoped<IUserContext, UserContext>();
        services.AddScoped<IKeyCloakService, KeyCloakService>();
        services.AddScoped<IEmailAddressService, EmailAddressService>();
        // Binds the AppSettings section so that it can be injected as options.
        services.Configure<AppSettings>(configuration.GetSection("AppSettings"));
        // The base address is read each time a client is built; if RegistrationService:BaseUrl is
        // missing, new Uri(null) throws then, because the ! only silences the compiler.
        services.AddHttpClient<IGenericHttpClientHandlerService, GenericHttpClientHandlerService>(
            client => client.BaseAddress = new Uri(configuration["RegistrationService:BaseUrl"]!));

        // Makes JWT bearer the default scheme, so RequireAuthorization on endpoints checks these
        // tokens.
        services.AddAuthentication(JwtBearerDefaults.AuthenticationScheme).AddJwtBearer(options =>
        {
            // Keeps claim types exactly as they appear in the token, so a "sub" claim is not
            // renamed to the long .NET claim type.
            options.MapInboundClaims = false;
            // A token passes only if its issuer, audience and signature match these; the key comes
            // from JwtTokenProvider.SigningKey over the same configuration.
            options.TokenValidationParameters = new TokenValidationParameters
            {
                ValidIssuer = configuration["Jwt:Issuer"],
                ValidAudience = configuration["Jwt:Audience"],
                IssuerSigningKey = JwtTokenProvider.SigningKey(configuration)
            };
        });

        // Returns the collection so that startup can chain further registrations.
        return services;
    }
}

/// <summary>
/// Wraps the system clock behind IDateTimeProvider so that code depending on the interface can be
/// given a different clock.
/// </summary>
internal sealed class DateTimeProvider : IDateTimeProvider
{
    public DateTime UtcNow => DateTime.UtcNow;
}
