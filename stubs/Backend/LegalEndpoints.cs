// Stand-in for the platform's REST API: legal texts and user data (key/value store per person).
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;

namespace Backend
{
    public static class LegalEndpoints
    {
        public static void Map(WebApplication app, State s)
        {
            // ---- legal ----
            app.MapGet("/legal", (HttpContext ctx) =>
            {
                lock (s.Lock)
                {
                    var p = s.Find(ctx);
                    return Results.Json(s.Seed.LegalTexts.OrderBy(t => t.OrderValue ?? 0).Select(t => t.With(s.AcceptanceOf(p, t))).ToList());
                }
            });
            app.MapGet("/legal/status", (HttpContext ctx) =>
            {
                lock (s.Lock) { var p = s.Find(ctx); return p == null ? Program.NoPerson(ctx) : Results.Json(s.LegalStatus(p)); }
            });
            // The pages the legal texts' urlText names (the app downloads them as the texts' content).
            app.MapGet("/legal/{file}", (HttpContext ctx, string file) =>
            {
                var t = s.Seed.LegalTexts.FirstOrDefault(x => x.UrlText?.EndsWith("/legal/" + file) == true);
                if (t == null) return Program.NotFound(ctx, "LegalTextNotFoundException", "No legal text page " + file);
                var name = System.Net.WebUtility.HtmlEncode(t.Name);
                return Results.Content($"<!DOCTYPE html><html><head><meta charset=\"utf-8\"><title>{name}</title></head><body><h1>{name}</h1>" +
                    $"<p>Version {System.Net.WebUtility.HtmlEncode(t.Version)}, {System.Net.WebUtility.HtmlEncode(t.Date)}</p></body></html>", "text/html; charset=utf-8");
            });
            app.MapPost("/legal/accept", (HttpContext ctx, LegalAcceptRequest r) =>
            {
                lock (s.Lock)
                {
                    var p = s.Find(ctx);
                    if (p == null) return Program.NoPerson(ctx);
                    var ids = r?.LegalTextIdentifiersToAccept ?? new List<string>();
                    var unknown = ids.Where(id => s.Seed.LegalTexts.All(t => t.LegalTextIdentifier != id)).ToList();
                    if (unknown.Count > 0)
                        return Program.NotFound(ctx, "LegalTextNotFoundException", "Unknown legal texts: " + string.Join(", ", unknown));
                    var now = State.Now();
                    s.Credit(p, "LEGAL_TEXT_ACCEPTED", ids.Distinct().Count(id => !p.Accepted.ContainsKey(id)));
                    foreach (var id in ids) p.Accepted[id] = now;
                    var accepted = s.Seed.LegalTexts.Where(t => ids.Contains(t.LegalTextIdentifier))
                        .Select(t => t.With(s.AcceptanceOf(p, t))).ToList();
                    return Results.Json(new { acceptedLegalTexts = accepted });
                }
            });

            // ---- user data ----
            app.MapGet("/userdata", (HttpContext ctx, long? since) =>
            {
                lock (s.Lock)
                {
                    var p = s.Find(ctx);
                    if (p == null) return Program.NoPerson(ctx);
                    return Results.Json(p.Categories.Where(c => since == null || c.Value >= since).Select(c => c.Key).ToList());
                }
            });
            app.MapPost("/userdata/{category}", (HttpContext ctx, string category) =>
            {
                lock (s.Lock)
                {
                    var p = s.Find(ctx);
                    if (p == null) return Program.NoPerson(ctx);
                    if (!p.UserData.ContainsKey(category)) p.UserData[category] = new Dictionary<string, (string, long)>();
                    p.Categories[category] = State.Now();
                    return Results.Json(new { });
                }
            });
            app.MapDelete("/userdata/{category}", (HttpContext ctx, string category) =>
            {
                lock (s.Lock)
                {
                    var p = s.Find(ctx);
                    if (p == null) return Program.NoPerson(ctx);
                    if (!p.UserData.Remove(category)) return NoCategory(ctx, category);
                    p.Categories.Remove(category);
                    return Results.Json(new { });
                }
            });
            app.MapGet("/userdata/{category}", (HttpContext ctx, string category, long? since) =>
            {
                lock (s.Lock)
                {
                    var p = s.Find(ctx);
                    if (p == null) return Program.NoPerson(ctx);
                    if (!p.UserData.TryGetValue(category, out var entries)) return NoCategory(ctx, category);
                    return Results.Json(entries.Where(e => since == null || e.Value.Modified >= since)
                        .Select(e => new ClientUserDataKeyValueEntry { Key = e.Key, Value = e.Value.Value }).ToList());
                }
            });
            app.MapGet("/userdata/{category}/{key}", (HttpContext ctx, string category, string key) =>
            {
                lock (s.Lock)
                {
                    var p = s.Find(ctx);
                    if (p == null) return Program.NoPerson(ctx);
                    if (!p.UserData.TryGetValue(category, out var entries) || !entries.TryGetValue(key, out var v))
                        return Program.NotFound(ctx, "UserDataKeyNotFoundException", "No key " + key + " in " + category);
                    return Results.Json(new ClientUserDataKeyValueEntry { Key = key, Value = v.Value });
                }
            });
            app.MapDelete("/userdata/{category}/{key}", (HttpContext ctx, string category, string key) =>
            {
                lock (s.Lock)
                {
                    var p = s.Find(ctx);
                    if (p == null) return Program.NoPerson(ctx);
                    if (!p.UserData.TryGetValue(category, out var entries) || !entries.TryGetValue(key, out var v))
                        return Program.NotFound(ctx, "UserDataKeyNotFoundException", "No key " + key + " in " + category);
                    entries.Remove(key);
                    p.Categories[category] = State.Now();
                    return Results.Json(new ClientUserDataKeyValueEntry { Key = key, Value = v.Value });
                }
            });
            app.MapPost("/userdata/{category}/{key}", async (HttpContext ctx, string category, string key) =>
            {
                string value;
                using (var reader = new StreamReader(ctx.Request.Body)) value = await reader.ReadToEndAsync();
                lock (s.Lock)
                {
                    var p = s.Find(ctx);
                    if (p == null) return Program.NoPerson(ctx);
                    if (!p.UserData.TryGetValue(category, out var entries))
                        p.UserData[category] = entries = new Dictionary<string, (string, long)>();
                    var now = State.Now();
                    entries[key] = (value, now);
                    p.Categories[category] = now;
                    return Results.Json(new ClientUserDataKeyValueEntry { Key = key, Value = value });
                }
            });
        }

        private static IResult NoCategory(HttpContext ctx, string category) =>
            Program.NotFound(ctx, "UserDataCategoryNotFoundException", "No category " + category);
    }
}
