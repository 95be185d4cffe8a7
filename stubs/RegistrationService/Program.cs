// Stand-in for the payer registration service, which lies outside this project. It serves only
// the state list that Utilities/get-state-list asks for, read on each call from the JSON file
// that the setting StatesFile names (each state a code and a name).
var builder = WebApplication.CreateBuilder(args);
var app = builder.Build();

app.MapGet("/api/v1/PayerRegistration/get-state-lists", () => Results.Text(
    File.ReadAllText(Path.Combine(app.Environment.ContentRootPath, app.Configuration["StatesFile"]!)),
    "application/json"));

app.Run();

public partial class Program;
