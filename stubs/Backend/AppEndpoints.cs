// Stand-in for the platform's REST API: features, onboarding status, version check and push settings;
// and FCM's side: the push messages sent to a device token, fetched by the phone (stubs/Firebase).
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;

namespace Backend
{
    public static class AppEndpoints
    {
        public static void Map(WebApplication app, State s)
        {
            // ---- features ----
            app.MapGet("/feature/default", (string geoAreaId, bool? onlyEnabled) => Results.Json(s.Features(onlyEnabled)));
            app.MapGet("/feature", (bool? onlyEnabled) => Results.Json(s.Features(onlyEnabled)));

            // ---- onboarding and version check ----
            app.MapGet("/app/checkVersion", (string version) => Results.Json(s.CheckVersion(version)));
            app.MapGet("/app/onboardingStatus", (HttpContext ctx, string appVariantVersion) =>
            {
                lock (s.Lock)
                {
                    var p = s.Find(ctx);
                    var version = s.CheckVersion(appVariantVersion);
                    var homeId = p?.Person.HomeAreaId;
                    s.Areas.TryGetValue(homeId ?? "", out var home);
                    var homeStatus = homeId == null ? "INVALID_NO_SELECTION"
                        : home == null ? "INVALID_NOT_AVAILABLE"
                        : !home.Leaf ? "INVALID_NOT_LEAF" : "VALID";
                    var selected = s.SelectedFor(ctx);
                    var legal = p == null ? null : s.LegalStatus(p);
                    return Results.Json(new
                    {
                        id = Guid.NewGuid().ToString(),
                        availableLeafGeoAreasCount = (long)s.Leaves.Count(),
                        features = s.Features(null),
                        homeGeoArea = home == null ? null : State.ToClient(home, false),
                        homeGeoAreaSelectionStatus = homeStatus,
                        legalTextStatus = legal,
                        onboardingRequired = p == null || homeStatus != "VALID" || version.Supported != true,
                        ownPerson = p?.Person,
                        pushCategorySettings = s.PushSettings(p),
                        selectedGeoAreaIdsInvalid = selected.Where(id => !s.Areas.ContainsKey(id))
                            .ToDictionary(id => id, id => "INVALID_NOT_AVAILABLE"),
                        selectedGeoAreas = selected.Where(s.Areas.ContainsKey).Select(id => State.ToClient(s.Areas[id], false)).ToList(),
                        versionCheckResult = version
                    });
                }
            });
            app.MapGet("/app/onboardingStatus/initial", (HttpContext ctx, string appVariantVersion, string homeAreaId) =>
            {
                lock (s.Lock)
                {
                    var p = s.Find(ctx);
                    return Results.Json(new
                    {
                        id = Guid.NewGuid().ToString(),
                        features = s.Features(null),
                        legalTexts = s.Seed.LegalTexts.OrderBy(t => t.OrderValue ?? 0).Select(t => t.With(s.AcceptanceOf(p, t))).ToList(),
                        versionCheckResult = s.CheckVersion(appVariantVersion)
                    });
                }
            });

            // ---- push ----
            app.MapPost("/push/endpoint", (HttpContext ctx, string platform, string token) =>
            {
                lock (s.Lock)
                {
                    var p = s.Find(ctx);
                    if (p == null) return Program.NoPerson(ctx);
                    p.PushEndpoints.Add(platform + ":" + token);
                    return Results.Json(new { });
                }
            });
            // The stand-in's own: the caller's registered push endpoints ("platform:token").
            app.MapGet("/push/endpoint", (HttpContext ctx) =>
            {
                lock (s.Lock) { var p = s.Find(ctx); return p == null ? Program.NoPerson(ctx) : Results.Json(p.PushEndpoints.ToList()); }
            });
            app.MapDelete("/push/endpoint", (HttpContext ctx, string personId, string platform, string token) =>
            {
                lock (s.Lock)
                {
                    var p = personId != null && s.Persons.TryGetValue(personId, out var byId) ? byId : s.Find(ctx);
                    p?.PushEndpoints.Remove(platform + ":" + token);
                    return Results.Json(new { });
                }
            });
            // The FCM stand-in's own: the messages sent to a device's token since it last asked.
            app.MapGet("/fcm/{token}", (string token) =>
            {
                // A fetch hands each message out only once, because it removes the token's list; a
                // token with nothing queued gets an empty list. Real FCM has no endpoint for
                // fetching messages by token and delivers them to the device itself.
                lock (s.Lock) { s.PushSent.Remove(token, out var sent); return Results.Json(sent ?? new List<Dictionary<string, string>>()); }
            });
            app.MapGet("/push/categorySettings", (HttpContext ctx) =>
            {
                lock (s.Lock) { var p = s.Find(ctx); return p == null ? Program.NoPerson(ctx) : Results.Json(s.PushSettings(p)); }
            });
            app.MapPost("/push/categorySettings/{categoryId}", (HttpContext ctx, string categoryId, bool? loudPushEnabled) =>
            {
                lock (s.Lock)
                {
                    var p = s.Find(ctx);
                    if (p == null) return Program.NoPerson(ctx);
                    if (s.Seed.PushCategories.All(c => c.Id != categoryId))
                        return Program.NotFound(ctx, "PushCategoryNotFoundException", "Unknown push category " + categoryId);
                    var loud = loudPushEnabled ?? true;
                    p.PushLoud[categoryId] = loud;
                    // Sub-categories follow their parent.
                    var dependents = new List<string>();
                    var queue = new Queue<string>(new[] { categoryId });
                    while (queue.Count > 0)
                    {
                        var parent = queue.Dequeue();
                        foreach (var c in s.Seed.PushCategories.Where(c => c.ParentPushCategoryId == parent).ToList())
                        {
                            p.PushLoud[c.Id] = loud;
                            dependents.Add(c.Id);
                            queue.Enqueue(c.Id);
                        }
                    }
                    var all = s.PushSettings(p);
                    return Results.Json(new
                    {
                        changedPushCategoryUserSetting = all.First(c => c.Id == categoryId),
                        changedDependentPushCategoryUserSettings = all.Where(c => dependents.Contains(c.Id)).ToList()
                    });
                }
            });
        }
    }
}
