// Stand-in for the platform's REST API: entry point. Start with
//   dotnet run --project stubs/Backend -- --port 5080      (or --urls http://127.0.0.1:5080)
// Optional: --seed <path to seed.json> (default: seed.json beside the binary).
// With --https-port N --cert <pfx> [--cert-password P] it also listens on https://127.0.0.1:N
// (same app: REST API and the sign-in stand-in of AuthEndpoints); make the pfx with make-cert.sh.
// --token-lifetime <seconds> (default 86400) sets how long the sign-in stand-in's access tokens last.
using System;
using System.IO;
using System.Net;
using System.Text.Json;
using System.Text.Json.Serialization;
using System.Text.RegularExpressions;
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
            var httpsPort = builder.Configuration["https-port"];
            if (!string.IsNullOrEmpty(httpsPort))
            {
                var cert = builder.Configuration["cert"];
                if (string.IsNullOrEmpty(cert) || !File.Exists(cert))
                    throw new ArgumentException("--https-port needs --cert <pfx file> (see make-cert.sh)");
                var certPassword = builder.Configuration["cert-password"] ?? "";
                builder.WebHost.ConfigureKestrel(k =>
                {
                    k.Listen(IPAddress.Loopback, int.Parse(string.IsNullOrEmpty(port) ? "5080" : port));
                    k.Listen(IPAddress.Loopback, int.Parse(httpsPort), l => l.UseHttps(cert, certPassword));
                });
            }
            else if (string.IsNullOrEmpty(builder.Configuration["urls"]))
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
            // seed.json's legal texts name their pages on this server (http://127.0.0.1/legal/<file>): give them its address.
            var own = string.IsNullOrEmpty(builder.Configuration["urls"]) ? "http://127.0.0.1:" + (string.IsNullOrEmpty(port) ? "5080" : port)
                : builder.Configuration["urls"].Split(';')[0].TrimEnd('/');
            foreach (var t in state.Seed.LegalTexts) t.UrlText = t.UrlText?.Replace("http://127.0.0.1/", own + "/");
            builder.Services.AddSingleton(state);

            var app = builder.Build();
            // The app writes some paths after its base address, which ends in '/' (DocumentService:
            // BaseUrl + "/document/temp"); '/' repeated in a path is read as one.
            app.Use((ctx, next) =>
            {
                if (ctx.Request.Path.Value?.Contains("//") == true)
                    ctx.Request.Path = new PathString(Regex.Replace(ctx.Request.Path.Value, "/{2,}", "/"));
                return next(ctx);
            });
            // The same paths under /dev: the app shows its Developer View for a server whose address has "dev" in it.
            app.UsePathBase("/dev");
            app.UseRouting();
            PersonEndpoints.Map(app, state);
            LegalEndpoints.Map(app, state);
            GeoAreaEndpoints.Map(app, state);
            AppEndpoints.Map(app, state);
            SharedEndpoints.Map(app, state);
            GrapevineEndpoints.Map(app, state);
            CommunicationEndpoints.Map(app, state);
            AuthEndpoints.Map(app, state, int.TryParse(builder.Configuration["token-lifetime"], out var life) ? life : 86400);
            app.MapFallback((HttpContext ctx) =>
                Results.Json(State.Error(ctx, 404, "NotFound", "No such path: " + ctx.Request.Method + " " + ctx.Request.Path),
                    statusCode: 404));
            app.Run();
        }

        public static IResult NotFound(HttpContext ctx, string error, string message) =>
            Results.Json(State.Error(ctx, 404, error, message), statusCode: 404);

        public static IResult Unauthorized(HttpContext ctx) =>
            Results.Json(State.Error(ctx, 401, "NotAuthenticated", "A valid bearer token is required"), statusCode: 401);

        public static IResult NoPerson(HttpContext ctx) => State.Token(ctx) == null
                || (ctx.RequestServices.GetService<State>() is State s && s.Expired(ctx))
            ? Unauthorized(ctx)
            : NotFound(ctx, "PersonNotFoundException", "No person is registered for this token");
    }
}
