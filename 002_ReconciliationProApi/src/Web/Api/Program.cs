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
using Web.Api.Middleware;

namespace Web.Api;

public class Program;
