// Stand-in for the platform's REST API: person, profile picture, address list, blocking
// and data privacy. The person's address is their default address-list entry.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;

namespace Backend
{
    public static class PersonEndpoints
    {
        public static void Map(WebApplication app, State s)
        {
            // ---- person ----
            app.MapGet("/person", (HttpContext ctx) =>
            {
                lock (s.Lock) { var p = s.Find(ctx); return p == null ? Program.NoPerson(ctx) : Results.Json(p.Person); }
            });
            app.MapDelete("/person/picture", (HttpContext ctx) =>
            {
                lock (s.Lock) { var p = s.Find(ctx); if (p == null) return Program.NoPerson(ctx); SetPicture(s, p, null); return Results.Json(new { }); }
            });
            // The picture's bytes are kept as a media item (served at /media/file/{id}) that is not
            // one of the person's temporary items.
            app.MapPost("/person/picture", async (HttpContext ctx) =>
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
                        Id = Guid.NewGuid().ToString(), MediaId = Guid.NewGuid().ToString(),
                        ContentType = string.IsNullOrEmpty(file.ContentType) ? "application/octet-stream" : file.ContentType,
                        Bytes = bytes.ToArray(), Expires = long.MaxValue
                    };
                    s.Media[m.Id] = m;
                    var url = ctx.Request.Scheme + "://" + ctx.Request.Host + "/media/file/" + m.MediaId;
                    SetPicture(s, p, new ProfilePicture
                    {
                        Id = m.MediaId, StoreId = m.Id,
                        Urls = new { thumbnail = url, extraSmall = url, small = url, medium = url, large = url, extraLarge = url, original = url }
                    });
                    return Results.Json(p.Person.ProfilePicture);
                }
            });
            app.MapPost("/person/event/personCreateRequest", (HttpContext ctx, PersonRequest r) =>
            {
                var token = State.Token(ctx);
                if (token == null) return Program.Unauthorized(ctx);
                lock (s.Lock)
                {
                    if (s.Expired(ctx)) return Program.Unauthorized(ctx);
                    var p = s.Find(ctx);
                    if (p == null)
                    {
                        p = new PersonData { Person = new ClientPerson { Id = Guid.NewGuid().ToString(), AccountType = "OAUTH", VerificationStatuses = new List<string>() } };
                        s.Persons[p.Person.Id] = p;
                        s.Link(ctx, p.Person.Id);
                        s.Credit(p, "PERSON_CREATED");
                    }
                    Apply(p.Person, r);
                    p.Person.Address = r?.Address ?? p.Person.Address;
                    if (r?.HomeAreaId != null) p.Person.HomeAreaId = r.HomeAreaId;
                    return Results.Json(new { createdPerson = p.Person });
                }
            });
            app.MapPost("/person/event/personUpdateRequest", (HttpContext ctx, PersonRequest r) =>
            {
                lock (s.Lock)
                {
                    var p = s.Find(ctx);
                    if (p == null) return Program.NoPerson(ctx);
                    Apply(p.Person, r);
                    if (r?.Address != null) p.Person.Address = r.Address;
                    return Results.Json(new { updatedPerson = p.Person });
                }
            });
            app.MapPost("/person/event/personChangeHomeAreaRequest", (HttpContext ctx, PersonRequest r) =>
            {
                lock (s.Lock)
                {
                    var p = s.Find(ctx);
                    if (p == null) return Program.NoPerson(ctx);
                    if (r?.NewHomeAreaId == null || !s.Areas.ContainsKey(r.NewHomeAreaId))
                        return Program.NotFound(ctx, "GeoAreaNotFoundException", "Unknown geo area " + r?.NewHomeAreaId);
                    p.Person.HomeAreaId = r.NewHomeAreaId;
                    return Results.Json(new { homeAreaId = r.NewHomeAreaId, personId = p.Person.Id, status = "APPROVED" });
                }
            });

            // ---- address list ----
            app.MapGet("/person/addresslist", (HttpContext ctx) =>
            {
                lock (s.Lock) { var p = s.Find(ctx); return p == null ? Program.NoPerson(ctx) : Results.Json(p.Addresses.ToList()); }
            });
            app.MapPost("/person/addresslist", (HttpContext ctx, ClientAddressListEntry e) => AddEntry(s, ctx, e, false));
            app.MapGet("/person/addresslist/default", (HttpContext ctx) =>
            {
                lock (s.Lock)
                {
                    var p = s.Find(ctx);
                    if (p == null) return Program.NoPerson(ctx);
                    var e = p.Addresses.FirstOrDefault(a => a.Id == p.DefaultAddressId);
                    return e == null ? Program.NotFound(ctx, "AddressListEntryNotFoundException", "No default address") : Results.Json(e);
                }
            });
            app.MapPost("/person/addresslist/default", (HttpContext ctx, ClientAddressListEntry e) => AddEntry(s, ctx, e, true));
            app.MapDelete("/person/addresslist/default", (HttpContext ctx) =>
            {
                lock (s.Lock)
                {
                    var p = s.Find(ctx);
                    if (p == null) return Program.NoPerson(ctx);
                    p.Addresses.RemoveAll(a => a.Id == p.DefaultAddressId);
                    p.DefaultAddressId = null;
                    p.Person.Address = null;
                    return Results.Json(new { });
                }
            });
            app.MapGet("/person/addresslist/{id}", (HttpContext ctx, string id) =>
            {
                lock (s.Lock)
                {
                    var p = s.Find(ctx);
                    if (p == null) return Program.NoPerson(ctx);
                    var e = p.Addresses.FirstOrDefault(a => a.Id == id);
                    return e == null ? Program.NotFound(ctx, "AddressListEntryNotFoundException", "No address " + id) : Results.Json(e);
                }
            });
            app.MapPost("/person/addresslist/{id}", (HttpContext ctx, string id, ClientAddressListEntry body) =>
            {
                lock (s.Lock)
                {
                    var p = s.Find(ctx);
                    if (p == null) return Program.NoPerson(ctx);
                    var e = p.Addresses.FirstOrDefault(a => a.Id == id);
                    if (e == null) return Program.NotFound(ctx, "AddressListEntryNotFoundException", "No address " + id);
                    e.Address = body?.Address ?? e.Address;
                    if (e.Id == p.DefaultAddressId) p.Person.Address = e.Address;
                    return Results.Json(e);
                }
            });
            app.MapDelete("/person/addresslist/{id}", (HttpContext ctx, string id) =>
            {
                lock (s.Lock)
                {
                    var p = s.Find(ctx);
                    if (p == null) return Program.NoPerson(ctx);
                    if (p.Addresses.RemoveAll(a => a.Id == id) == 0)
                        return Program.NotFound(ctx, "AddressListEntryNotFoundException", "No address " + id);
                    if (p.DefaultAddressId == id)
                    {
                        p.DefaultAddressId = null;
                        p.Person.Address = null;
                    }
                    return Results.Json(new { });
                }
            });

            // ---- blocking ----
            app.MapPost("/filter/event/personBlockRequest", (HttpContext ctx, PersonRequest r) => Block(s, ctx, r, true));
            app.MapPost("/filter/event/personUnBlockRequest", (HttpContext ctx, PersonRequest r) => Block(s, ctx, r, false));

            // ---- data privacy ----
            var reportMails = new List<Dictionary<string, object>>();
            app.MapPost("/dataprivacy/report/mail", (HttpContext ctx) =>
            {
                lock (s.Lock)
                {
                    var p = s.Find(ctx);
                    if (p == null) return Program.NoPerson(ctx);
                    reportMails.Add(new Dictionary<string, object> { ["personId"] = p.Person.Id, ["email"] = p.Person.Email, ["timestamp"] = State.Now() });
                    return Results.Text("The data report was sent to " + (p.Person.Email ?? "the person's address") + ".", "text/plain");
                }
            });
            // The stand-in's own: the data report mails requested so far (no mail is sent).
            app.MapGet("/dataprivacy/report/mail", () => { lock (s.Lock) return Results.Json(reportMails.ToList()); });
            app.MapGet("/dataprivacy/report", (HttpContext ctx, string format) =>
            {
                lock (s.Lock)
                {
                    var p = s.Find(ctx);
                    return p == null ? Program.NoPerson(ctx) : Results.Text(Report(s, p), "text/html", Encoding.UTF8);
                }
            });
            app.MapDelete("/dataprivacy/person", (HttpContext ctx) =>
            {
                string id;
                lock (s.Lock)
                {
                    var p = s.Find(ctx);
                    if (p == null) return Program.NoPerson(ctx);
                    s.RemovePerson(id = p.Person.Id);
                }
                // Their posts, comments and chat participations go with them (outside State's lock,
                // which the chats' lock is taken before).
                GrapevineEndpoints.RemovePostsAndCommentsOf(id);
                CommunicationEndpoints.RemoveChatParticipationsOf(id);
                return Results.Text("The person " + id + " and all of their data were deleted.", "text/plain");
            });
        }

        private static void Apply(ClientPerson person, PersonRequest r)
        {
            if (r == null) return;
            person.FirstName = r.FirstName ?? person.FirstName;
            person.LastName = r.LastName ?? person.LastName;
            person.Email = r.Email ?? person.Email;
            person.NickName = r.NickName ?? person.NickName;
            person.PhoneNumber = r.PhoneNumber ?? person.PhoneNumber;
        }

        private sealed class ProfilePicture
        {
            public string Id { get; set; }
            public object Urls { get; set; }
            [System.Text.Json.Serialization.JsonIgnore] public string StoreId { get; set; }
        }

        /// <summary>A new picture (or none) takes the place of the person's old one, whose bytes go.</summary>
        private static void SetPicture(State s, PersonData p, ProfilePicture picture)
        {
            if (p.Person.ProfilePicture is ProfilePicture old) s.Media.Remove(old.StoreId);
            p.Person.ProfilePicture = picture;
        }

        private static IResult AddEntry(State s, HttpContext ctx, ClientAddressListEntry e, bool asDefault)
        {
            lock (s.Lock)
            {
                var p = s.Find(ctx);
                if (p == null) return Program.NoPerson(ctx);
                if (asDefault && p.DefaultAddressId != null) p.Addresses.RemoveAll(a => a.Id == p.DefaultAddressId);
                var entry = new ClientAddressListEntry { Id = Guid.NewGuid().ToString(), Address = e?.Address ?? new Address() };
                p.Addresses.Add(entry);
                if (asDefault)
                {
                    p.DefaultAddressId = entry.Id;
                    p.Person.Address = entry.Address;
                }
                return Results.Json(entry);
            }
        }

        private static IResult Block(State s, HttpContext ctx, PersonRequest r, bool block)
        {
            lock (s.Lock)
            {
                var p = s.Find(ctx);
                if (p == null) return Program.NoPerson(ctx);
                if (string.IsNullOrEmpty(r?.PersonId))
                    return Results.Json(State.Error(ctx, 400, "InvalidEventAttributeException", "personId is required"), statusCode: 400);
                if (block) p.Blocked.Add(r.PersonId); else p.Blocked.Remove(r.PersonId);
                return Results.Json(new { });
            }
        }

        private static string Report(State s, PersonData p)
        {
            string E(object o) => WebUtility.HtmlEncode(o?.ToString() ?? "");
            var sb = new StringBuilder();
            void Row(string k, object v) => sb.Append("<tr><th>").Append(E(k)).Append("</th><td>").Append(E(v)).Append("</td></tr>");
            var x = p.Person;
            sb.Append("<!DOCTYPE html><html><head><meta charset=\"utf-8\"><title>Data report</title></head><body>");
            sb.Append("<h1>Data report for ").Append(E(x.FirstName + " " + x.LastName)).Append("</h1><h2>Person</h2><table>");
            Row("Id", x.Id); Row("First name", x.FirstName); Row("Last name", x.LastName); Row("Nick name", x.NickName);
            Row("Email", x.Email); Row("Phone", x.PhoneNumber);
            Row("Home area", x.HomeAreaId != null && s.Areas.TryGetValue(x.HomeAreaId, out var h) ? h.Name + " (" + h.Id + ")" : x.HomeAreaId);
            if (x.Address != null) Row("Address", $"{x.Address.Street}, {x.Address.Zip} {x.Address.City}");
            sb.Append("</table><h2>Addresses</h2><ul>");
            foreach (var a in p.Addresses)
                sb.Append("<li>").Append(E($"{a.Address?.Name} {a.Address?.Street}, {a.Address?.Zip} {a.Address?.City}"))
                  .Append(a.Id == p.DefaultAddressId ? " (default)" : "").Append("</li>");
            sb.Append("</ul><h2>Accepted legal texts</h2><ul>");
            foreach (var t in s.Seed.LegalTexts.Where(t => p.Accepted.ContainsKey(t.LegalTextIdentifier)))
                sb.Append("<li>").Append(E(t.Name)).Append(" – ")
                  .Append(E(DateTimeOffset.FromUnixTimeMilliseconds(p.Accepted[t.LegalTextIdentifier]).ToString("u"))).Append("</li>");
            sb.Append("</ul><h2>User data</h2>");
            foreach (var c in p.UserData)
            {
                sb.Append("<h3>").Append(E(c.Key)).Append("</h3><table>");
                foreach (var kv in c.Value) Row(kv.Key, kv.Value.Value);
                sb.Append("</table>");
            }
            sb.Append("<h2>Blocked persons</h2><ul>");
            foreach (var b in p.Blocked) sb.Append("<li>").Append(E(b)).Append("</li>");
            sb.Append("</ul></body></html>");
            return sb.ToString();
        }
    }
}
