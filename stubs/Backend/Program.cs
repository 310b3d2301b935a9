// Stand-in for the platform's REST API: entry point. Start with
//   dotnet run --project stubs/Backend -- --port 5080      (or --urls http://127.0.0.1:5080)
// Optional: --seed <path to seed.json> (default: seed.json beside the binary).
using System;
using System.IO;
using System.Text.Json;
using System.Text.Json.Serialization;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;

namespace Backend
{
    public static class Program
    {
        public static void Main(string[] args)
        {
            var builder = WebApplication.CreateBuilder(new WebApplicationOptions
            {
                Args = args,
                ContentRootPath = AppContext.BaseDirectory
            });
            var port = builder.Configuration["port"];
            if (string.IsNullOrEmpty(builder.Configuration["urls"]))
                builder.WebHost.UseUrls("http://127.0.0.1:" + (string.IsNullOrEmpty(port) ? "5080" : port));
            builder.Logging.SetMinimumLevel(LogLevel.Warning);
            builder.Logging.AddFilter("Microsoft.Hosting.Lifetime", LogLevel.Information);
            builder.Services.ConfigureHttpJsonOptions(o =>
            {
                o.SerializerOptions.PropertyNamingPolicy = JsonNamingPolicy.CamelCase;
                o.SerializerOptions.DefaultIgnoreCondition = JsonIgnoreCondition.WhenWritingNull;
                o.SerializerOptions.PropertyNameCaseInsensitive = true;
            });

            var seedPath = builder.Configuration["seed"];
            if (string.IsNullOrEmpty(seedPath)) seedPath = Path.Combine(AppContext.BaseDirectory, "seed.json");
            var state = new State(seedPath);
            builder.Services.AddSingleton(state);

            var app = builder.Build();
            PersonEndpoints.Map(app, state);
            LegalEndpoints.Map(app, state);
            GeoAreaEndpoints.Map(app, state);
            AppEndpoints.Map(app, state);
            app.MapFallback((HttpContext ctx) =>
                Results.Json(State.Error(ctx, 404, "NotFound", "No such path: " + ctx.Request.Method + " " + ctx.Request.Path),
                    statusCode: 404));
            app.Run();
        }

        public static IResult NotFound(HttpContext ctx, string error, string message) =>
            Results.Json(State.Error(ctx, 404, error, message), statusCode: 404);

        public static IResult Unauthorized(HttpContext ctx) =>
            Results.Json(State.Error(ctx, 401, "NotAuthenticated", "A bearer token is required"), statusCode: 401);

        public static IResult NoPerson(HttpContext ctx) => State.Token(ctx) == null
            ? Unauthorized(ctx)
            : NotFound(ctx, "PersonNotFoundException", "No person is registered for this token");
    }
}
