/*
 * Builds and runs the web host. It configures Serilog from settings, registers services, creates
 * the database schema if absent, then sets up the middleware and endpoints in order.
 */
using Application;
using HealthChecks.UI.Client;
using Infrastructure;
using Infrastructure.Data;
using Microsoft.AspNetCore.Diagnostics.HealthChecks;
using Microsoft.EntityFrameworkCore;
using Serilog;
using SharedKernel;
using Web.Api;
using Web.Api.Endpoints;

namespace Web.Api;

public class Program
{
    public static void Main(string[] args)
    {
        // The handlers store DateTime.Now, UtcNow and request dates alike.
        AppContext.SetSwitch("Npgsql.EnableLegacyTimestampBehavior", true);

        var builder = WebApplication.CreateBuilder(args);
        builder.Host.UseSerilog((context, configuration) => configuration.ReadFrom.Configuration(context.Configuration));

        // Each extension returns the same collection, so the registrations chain. The assembly
        // containing Program is handed to AddEndpoints.
        builder.Services
            .AddApplication()
            .AddPresentation()
            .AddInfrastructure(builder.Configuration)
            .AddEndpoints(typeof(Program).Assembly);

        var app = builder.Build();

        using (var scope = app.Services.CreateScope())
        {
            // EnsureCreated builds the database and schema only when the database does not exist.
            // An existing database is left untouched, so later model changes are not applied.
            scope.ServiceProvider.GetRequiredService<ApplicationDbContext>().Database.EnsureCreated();
        }

        // Registered first so that exceptions from all later middleware and endpoints reach
        // GlobalExceptionHandler.
        app.UseExceptionHandler();
        app.UseSwagger();
        // The path is fixed to the v1 document, so a further API version would not be listed here.
        app.UseSwaggerUI(options => options.SwaggerEndpoint("/swagger/v1/swagger.json", "v1"));
        app.MapHealthChecks("/health", new HealthCheckOptions
        {
            ResponseWriter = UIResponseWriter.WriteHealthCheckUIResponse
        });
        // Authentication must run before authorization so RequireAuthorization can see the
        // signed-in user.
        app.UseAuthentication();
        app.UseAuthorization();
        app.MapEndpoints();

        app.Run();
    }
}
