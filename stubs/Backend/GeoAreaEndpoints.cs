// Stand-in for the platform's REST API: geo areas (seeded tree) and the caller's selected areas.
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;

namespace Backend
{
    public static class GeoAreaEndpoints
    {
        public static void Map(WebApplication app, State s)
        {
            app.MapGet("/app/geoarea", (bool? includeBoundaryPoints) =>
                Results.Json(s.Seed.GeoAreas.Select(a => State.ToClient(a, includeBoundaryPoints == true)).ToList()));
            app.MapGet("/app/geoarea/selected", (HttpContext ctx) =>
            {
                lock (s.Lock) return Results.Json(s.SelectedFor(ctx).ToList());
            });
            app.MapGet("/app/geoarea/nearest", (HttpContext ctx, double? latitude, double? longitude) =>
            {
                if (latitude == null || longitude == null) return BadRequest(ctx, "latitude and longitude are required");
                var n = s.Leaves.OrderBy(a => State.DistanceKm(a.Center, latitude.Value, longitude.Value)).FirstOrDefault();
                return n == null ? Program.NotFound(ctx, "GeoAreaNotFoundException", "No geo areas") : Results.Json(State.ToClient(n, false));
            });
            app.MapPost("/app/event/appVariantChangeSelectedGeoAreasRequest", (HttpContext ctx, SelectRequest r) =>
            {
                var ids = (r?.NewSelectedGeoAreaIds ?? new List<string>()).Distinct().ToList();
                var unknown = ids.Where(id => !s.Areas.ContainsKey(id)).ToList();
                if (unknown.Count > 0)
                    return Program.NotFound(ctx, "GeoAreaNotFoundException", "Unknown geo areas: " + string.Join(", ", unknown));
                lock (s.Lock)
                {
                    s.Selected[s.CallerKey(ctx)] = ids;
                    return Results.Json(new
                    {
                        appVariantIdentifier = r?.AppVariantIdentifier ?? (string)ctx.Request.Headers["appVariantIdentifier"],
                        newSelectedGeoAreaIds = ids,
                        personId = s.Find(ctx)?.Person.Id
                    });
                }
            });
            app.MapGet("/app/geoarea/available", (HttpContext ctx) =>
            {
                var home = Home(s, ctx);
                return Results.Json(s.Seed.GeoAreas.Select(a => State.ToExchange(a, home, -1)).ToList());
            });
            app.MapGet("/app/geoarea/available/nearest", (HttpContext ctx, double? latitude, double? longitude, bool? onlyLeaves, double? radiusKM) =>
            {
                if (latitude == null || longitude == null) return BadRequest(ctx, "latitude and longitude are required");
                var home = Home(s, ctx);
                var radius = radiusKM ?? 50;
                var list = s.Areas.Values.Where(a => onlyLeaves != true || a.Leaf)
                    .Select(a => (a, d: State.DistanceKm(a.Center, latitude.Value, longitude.Value)))
                    .Where(x => x.d <= radius).OrderBy(x => x.d)
                    .Select(x => State.ToExchange(x.a, home, 0)).ToList();
                return Results.Json(list);
            });
            app.MapGet("/app/geoarea/available/search", (HttpContext ctx, string search, bool? includeAllChildrenOfMatchingAreas, int? upToDepth) =>
            {
                var home = Home(s, ctx);
                var term = (search ?? "").Trim();
                var matches = s.Areas.Values.Where(a => term.Length > 0 &&
                    (a.Name?.IndexOf(term, StringComparison.OrdinalIgnoreCase) >= 0 || a.Id.Equals(term, StringComparison.OrdinalIgnoreCase))).ToList();
                var withChildren = includeAllChildrenOfMatchingAreas ?? true;
                var depth = upToDepth ?? -1;
                // Keep the matches, their ancestors, and (if asked) their descendants up to depth levels.
                bool Keep(GeoAreaNode n) => matches.Any(m =>
                    s.IsAncestorOrSelf(n, m) ||
                    (withChildren && s.IsAncestorOrSelf(m, n) && (depth < 0 || n.Depth - m.Depth <= depth)));
                return Results.Json(s.Seed.GeoAreas.Where(Keep).Select(a => State.ToExchange(a, home, -1, Keep)).ToList());
            });
            app.MapGet("/app/geoarea/available/children", (HttpContext ctx, int? depth, string[] geoAreaIds) =>
            {
                var home = Home(s, ctx);
                var ids = geoAreaIds ?? Array.Empty<string>();
                var unknown = ids.Where(id => !s.Areas.ContainsKey(id)).ToList();
                if (unknown.Count > 0)
                    return Program.NotFound(ctx, "GeoAreaNotFoundException", "Unknown geo areas: " + string.Join(", ", unknown));
                var starts = ids.Length > 0 ? ids.Select(id => s.Areas[id]) : s.Seed.GeoAreas;
                return Results.Json(starts.Select(a => State.ToExchange(a, home, depth ?? 5)).ToList());
            });
            app.MapGet("/app/geoarea/tree/{geoAreaId}", (HttpContext ctx, string geoAreaId) =>
                s.Areas.TryGetValue(geoAreaId, out var a)
                    ? Results.Json(State.ToExchange(a, Home(s, ctx), -1))
                    : Program.NotFound(ctx, "GeoAreaNotFoundException", "Unknown geo area " + geoAreaId));
            app.MapGet("/geoarea/{geoAreaId}", (HttpContext ctx, string geoAreaId) =>
                s.Areas.TryGetValue(geoAreaId, out var a)
                    ? Results.Json(State.ToClient(a, true))
                    : Program.NotFound(ctx, "GeoAreaNotFoundException", "Unknown geo area " + geoAreaId));
            app.MapGet("/geoarea", (string[] geoAreaIds) =>
                Results.Json((geoAreaIds ?? Array.Empty<string>()).Where(s.Areas.ContainsKey)
                    .Select(id => State.ToClient(s.Areas[id], true)).ToList()));
        }

        private static string Home(State s, HttpContext ctx)
        {
            lock (s.Lock) return s.Find(ctx)?.Person.HomeAreaId;
        }

        private static IResult BadRequest(HttpContext ctx, string message) =>
            Results.Json(State.Error(ctx, 400, "BadRequest", message), statusCode: 400);
    }
}
