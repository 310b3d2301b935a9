// Stand-in for the platform's REST API: the paths of SharedComponents' clients. Score account and
// achievements come from the person's score ledger (State.Credit books seed.json's scoreRules where
// the person is created, legal texts are accepted, ...); support contacts and LieferBar communities
// are seeded; temporary media items are kept in memory and their bytes served at /media/file/{id}.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;

namespace Backend
{
    public static class SharedEndpoints
    {
        private const long TempMediaLifetime = 24 * 3600 * 1000;

        public static void Map(WebApplication app, State s)
        {
            IResult ForPerson(HttpContext ctx, Func<PersonData, object> answer)
            {
                lock (s.Lock) { var p = s.Find(ctx); return p == null ? Program.NoPerson(ctx) : Results.Json(answer(p)); }
            }

            // ---- score ----
            object Info(PersonData p) => new
            {
                id = "account-" + p.Person.Id, balance = State.Balance(p),
                owner = new { id = p.Person.Id, firstName = p.Person.FirstName, lastName = p.Person.LastName }
            };
            app.MapGet("/score/account", (HttpContext ctx) => ForPerson(ctx, p => new
            {
                id = "account-" + p.Person.Id, balance = State.Balance(p),
                entries = p.Score.Select(e => new
                {
                    id = e.Id, accountEntryType = e.Amount >= 0 ? "PLUS" : "MINUS", amount = Math.Abs(e.Amount),
                    postingText = e.Text, systemGenerated = true, timestamp = e.Timestamp
                }).ToList()
            }));
            app.MapGet("/score/account/balance", (HttpContext ctx) => ForPerson(ctx, p => State.Balance(p)));
            // The next account with a higher balance (the client reads one ClientAccountInfo).
            app.MapGet("/score/account/next2higher", (HttpContext ctx) => ForPerson(ctx, p =>
                s.Persons.Values.Where(o => State.Balance(o) > State.Balance(p)).OrderBy(State.Balance)
                    .Select(Info).FirstOrDefault() ?? new { }));
            app.MapGet("/score/achievement", (HttpContext ctx) => ForPerson(ctx, p => s.Seed.Achievements.Select(a => new
            {
                id = a.Id, name = a.Name, category = a.Category, descriptionText = a.DescriptionText,
                appId = s.Seed.AppVariantIdentifier,
                achievementLevels = a.Levels.OrderBy(l => l.OrderValue).Select(l => (l, at: State.Reached(p, l))).Select(x => new
                {
                    id = x.l.Id, name = x.l.Name, descriptionText = x.l.DescriptionText,
                    challengeDescriptionText = x.l.ChallengeDescriptionText, orderValue = x.l.OrderValue,
                    achieved = x.at != null, achievedTimestamp = x.at
                }).ToList()
            }).ToList()));

            // ---- support ----
            object Contact(ContactPersonSeed c) => new { id = c.Id, firstName = c.FirstName, lastName = c.LastName, email = c.Email, phoneNumber = c.PhoneNumber };
            app.MapGet("/support/contactperson", () => Results.Json(s.Seed.SupportContacts.Select(Contact).ToList()));
            app.MapGet("/support/contactperson/default", (HttpContext ctx) =>
                s.Seed.SupportContacts.FirstOrDefault(c => c.Default) is ContactPersonSeed c ? Results.Json(Contact(c))
                    : Program.NotFound(ctx, "ContactPersonNotFoundException", "No default contact person"));

            // ---- temporary media items ----
            object Temp(HttpContext ctx, TempMedia m)
            {
                var url = ctx.Request.Scheme + "://" + ctx.Request.Host + "/media/file/" + m.MediaId;
                return new
                {
                    id = m.Id, expirationTime = m.Expires,
                    mediaItem = new
                    {
                        id = m.MediaId,
                        urls = new { thumbnail = url, extraSmall = url, small = url, medium = url, large = url, extraLarge = url, original = url }
                    }
                };
            }
            app.MapPost("/media/temp", async (HttpContext ctx) =>
            {
                if (!ctx.Request.HasFormContentType) return Results.Json(State.Error(ctx, 400, "FileUploadException", "multipart form with part 'file' expected"), statusCode: 400);
                var file = (await ctx.Request.ReadFormAsync()).Files.GetFile("file");
                if (file == null || file.Length == 0) return Results.Json(State.Error(ctx, 400, "FileUploadException", "part 'file' is missing or empty"), statusCode: 400);
                using var bytes = new MemoryStream();
                await file.CopyToAsync(bytes);
                lock (s.Lock)
                {
                    var p = s.Find(ctx);
                    if (p == null) return Program.NoPerson(ctx);
                    var m = new TempMedia
                    {
                        Id = Guid.NewGuid().ToString(), MediaId = Guid.NewGuid().ToString(), Owner = p.Person.Id,
                        ContentType = string.IsNullOrEmpty(file.ContentType) ? "application/octet-stream" : file.ContentType,
                        Bytes = bytes.ToArray(), Expires = State.Now() + TempMediaLifetime
                    };
                    s.Media[m.Id] = m;
                    return Results.Json(Temp(ctx, m));
                }
            });
            app.MapGet("/media/temp", (HttpContext ctx) => ForPerson(ctx, p =>
                s.Media.Values.Where(m => m.Owner == p.Person.Id && m.Expires > State.Now()).Select(m => Temp(ctx, m)).ToList()));
            app.MapGet("/media/temp/{id}", (HttpContext ctx, string id) => OwnMedia(ctx, id, m => Results.Json(Temp(ctx, m))));
            app.MapDelete("/media/temp/{id}", (HttpContext ctx, string id) => OwnMedia(ctx, id, m => { s.Media.Remove(id); return Results.Json(new { }); }));
            app.MapGet("/media/file/{mediaId}", (HttpContext ctx, string mediaId) =>
            {
                lock (s.Lock)
                    return s.Media.Values.FirstOrDefault(m => m.MediaId == mediaId) is TempMedia m ? Results.Bytes(m.Bytes, m.ContentType)
                        : Program.NotFound(ctx, "MediaItemNotFoundException", "No media item " + mediaId);
            });
            IResult OwnMedia(HttpContext ctx, string id, Func<TempMedia, IResult> then)
            {
                lock (s.Lock)
                {
                    var p = s.Find(ctx);
                    if (p == null) return Program.NoPerson(ctx);
                    return s.Media.TryGetValue(id, out var m) && m.Owner == p.Person.Id && m.Expires > State.Now() ? then(m)
                        : Program.NotFound(ctx, "TemporaryMediaItemNotFoundException", "No temporary media item " + id);
                }
            }

            // ---- LieferBar communities ----
            object Community(CommunitySeed c) => new { id = c.Id, name = c.Name, created = c.Created, center = c.Center, shopUrl = c.ShopUrl, webappUrl = c.WebappUrl };
            CommunitySeed Nearest(double lat, double lon) => s.Seed.Communities.OrderBy(c => State.DistanceKm(c.Center, lat, lon)).FirstOrDefault();
            CommunitySeed Home(PersonData p) =>
                p?.Person.HomeAreaId != null && s.Areas.TryGetValue(p.Person.HomeAreaId, out var a) && a.Center != null
                    ? Nearest(a.Center.Latitude, a.Center.Longitude) : null;
            IResult One(HttpContext ctx, string id, Func<CommunitySeed, object> answer) =>
                s.Seed.Communities.FirstOrDefault(c => c.Id == id) is CommunitySeed c ? Results.Json(answer(c))
                    : Program.NotFound(ctx, "CommunityNotFoundException", "Unknown community " + id);
            app.MapGet("/community", () => Results.Json(s.Seed.Communities.Select(Community).ToList()));
            app.MapGet("/app/community/available", () => Results.Json(s.Seed.Communities.Select(Community).ToList()));
            app.MapGet("/community/nearest", (double latitude, double longitude) => Results.Json(Community(Nearest(latitude, longitude))));
            app.MapGet("/community/home", (HttpContext ctx) =>
            {
                lock (s.Lock)
                {
                    var p = s.Find(ctx);
                    return p == null ? Program.NoPerson(ctx) : Home(p) is CommunitySeed c ? Results.Json(Community(c))
                        : Program.NotFound(ctx, "CommunityNotFoundException", "The person has no home area with a community");
                }
            });
            app.MapGet("/community/{communityId}", (HttpContext ctx, string communityId) => One(ctx, communityId, Community));
            app.MapGet("/community/{communityId}/contactperson", (HttpContext ctx, string communityId) => One(ctx, communityId, c => c.Contacts));
            app.MapGet("/community/{communityId}/contactperson/email", (HttpContext ctx, string communityId) =>
                s.Seed.Communities.FirstOrDefault(c => c.Id == communityId)?.Contacts.FirstOrDefault()?.Email is string e ? Results.Text(e)
                    : Program.NotFound(ctx, "CommunityNotFoundException", "No contact person for community " + communityId));
            app.MapGet("/app/community/selected", (HttpContext ctx) =>
            {
                lock (s.Lock)
                {
                    var ids = s.SelectedCommunities.TryGetValue(s.CallerKey(ctx), out var l) ? l
                        : Home(s.Find(ctx)) is CommunitySeed h ? new List<string> { h.Id } : new List<string>();
                    return Results.Json(s.Seed.Communities.Where(c => ids.Contains(c.Id)).Select(Community).ToList());
                }
            });
            app.MapPost("/app/event/appVariantChangeSelectedCommunityRequest", (HttpContext ctx, SelectCommunitiesRequest r) =>
            {
                lock (s.Lock)
                {
                    var ids = r?.NewSelectedCommunityIds ?? new List<string>();
                    var unknown = ids.Where(id => s.Seed.Communities.All(c => c.Id != id)).ToList();
                    if (unknown.Count > 0) return Program.NotFound(ctx, "CommunityNotFoundException", "Unknown communities: " + string.Join(", ", unknown));
                    s.SelectedCommunities[s.CallerKey(ctx)] = ids.Distinct().ToList();
                    return Results.Json(new { appVariantIdentifier = r.AppVariantIdentifier, newSelectedCommunityIds = ids, personId = s.Find(ctx)?.Person.Id });
                }
            });
        }

        public class SelectCommunitiesRequest { public string AppVariantIdentifier { get; set; } public List<string> NewSelectedCommunityIds { get; set; } }
    }
}
