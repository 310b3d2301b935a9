// Stand-in for the platform's REST API: the in-memory state (one lock guards it all) and the seed.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;
using Microsoft.AspNetCore.Http;

namespace Backend
{
    public class PersonData
    {
        public ClientPerson Person;
        public List<ClientAddressListEntry> Addresses = new List<ClientAddressListEntry>();
        public string DefaultAddressId;
        public HashSet<string> Blocked = new HashSet<string>();
        public Dictionary<string, long> Accepted = new Dictionary<string, long>(); // legalTextIdentifier -> ms
        public Dictionary<string, long> Categories = new Dictionary<string, long>(); // category -> modified ms
        public Dictionary<string, Dictionary<string, (string Value, long Modified)>> UserData =
            new Dictionary<string, Dictionary<string, (string, long)>>();
        public Dictionary<string, bool> PushLoud = new Dictionary<string, bool>();
        public HashSet<string> PushEndpoints = new HashSet<string>();
        public List<ScoreEntry> Score = new List<ScoreEntry>(); // the score ledger, oldest first
    }

    public class ScoreEntry { public string Id, Kind, Text; public int Amount; public long Timestamp; }

    public class TempMedia { public string Id, MediaId, Owner, ContentType; public byte[] Bytes; public long Expires; }

    public class State
    {
        public readonly object Lock = new object();
        public readonly Seed Seed;
        public readonly Dictionary<string, GeoAreaNode> Areas = new Dictionary<string, GeoAreaNode>();
        public readonly Dictionary<string, string> TokenToPerson = new Dictionary<string, string>();
        // Access tokens issued by the sign-in stand-in (AuthEndpoints): token -> account and expiry
        // (ms); such a token names the person its account is linked to, across sign-ins and refreshes.
        public readonly Dictionary<string, (string Account, long Expires)> IssuedTokens =
            new Dictionary<string, (string, long)>();
        public readonly Dictionary<string, string> AccountToPerson = new Dictionary<string, string>();
        public readonly Dictionary<string, PersonData> Persons = new Dictionary<string, PersonData>();
        // Selected geo areas per caller (person id, or token/anonymous before the person exists).
        public readonly Dictionary<string, List<string>> Selected = new Dictionary<string, List<string>>();
        // Selected communities per caller (as Selected); temporary media items by id.
        public readonly Dictionary<string, List<string>> SelectedCommunities = new Dictionary<string, List<string>>();
        public readonly Dictionary<string, TempMedia> Media = new Dictionary<string, TempMedia>();

        /// <summary>An uploaded media item as the client reads it (a post's image, a group's logo), each size
        /// served at /media/file/{id}; null for no or an unknown temporary media item id.</summary>
        public object MediaItem(HttpContext ctx, string tempMediaId)
        {
            if (tempMediaId == null || !Media.TryGetValue(tempMediaId, out var m)) return null;
            var url = ctx.Request.Scheme + "://" + ctx.Request.Host + "/media/file/" + m.MediaId;
            return new { id = m.MediaId, urls = new { thumbnail = url, extraSmall = url, small = url, medium = url, large = url, extraLarge = url, original = url } };
        }

        public static readonly JsonSerializerOptions SeedOptions = new JsonSerializerOptions(JsonSerializerDefaults.Web)
        {
            ReadCommentHandling = JsonCommentHandling.Skip,
            AllowTrailingCommas = true
        };

        public State(string seedPath)
        {
            Seed = JsonSerializer.Deserialize<Seed>(File.ReadAllText(seedPath), SeedOptions) ?? new Seed();
            foreach (var root in Seed.GeoAreas) Index(root, null, 0);
        }

        private void Index(GeoAreaNode node, string parentId, int depth)
        {
            node.ParentId = parentId;
            node.Depth = depth;
            node.ChildGeoAreas ??= new List<GeoAreaNode>();
            Areas[node.Id] = node;
            foreach (var c in node.ChildGeoAreas) Index(c, node.Id, depth + 1);
        }

        public static long Now() => DateTimeOffset.UtcNow.ToUnixTimeMilliseconds();

        public static string Token(HttpContext ctx)
        {
            string h = ctx.Request.Headers["Authorization"];
            if (string.IsNullOrWhiteSpace(h)) return null;
            h = h.Trim();
            return h.StartsWith("Bearer ", StringComparison.OrdinalIgnoreCase) ? h.Substring(7).Trim() : h;
        }

        /// <summary>The caller's person record, or null (call under Lock).</summary>
        public PersonData Find(HttpContext ctx)
        {
            var token = Token(ctx);
            string id;
            if (token == null) return null;
            if (IssuedTokens.TryGetValue(token, out var t))
            {
                if (t.Expires <= Now() || !AccountToPerson.TryGetValue(t.Account, out id)) return null;
            }
            else if (!TokenToPerson.TryGetValue(token, out id)) return null;
            return Persons.TryGetValue(id, out var p) ? p : null;
        }

        /// <summary>True when the caller's token was issued by the sign-in stand-in and has expired (call under Lock).</summary>
        public bool Expired(HttpContext ctx) =>
            Token(ctx) is string token && IssuedTokens.TryGetValue(token, out var t) && t.Expires <= Now();

        /// <summary>Lets the caller's token name the person: through its account for issued tokens (call under Lock).</summary>
        public void Link(HttpContext ctx, string personId)
        {
            var token = Token(ctx);
            if (IssuedTokens.TryGetValue(token, out var t)) AccountToPerson[t.Account] = personId;
            else TokenToPerson[token] = personId;
        }

        /// <summary>Key for per-caller data that exists before sign-up (call under Lock).</summary>
        public string CallerKey(HttpContext ctx) => Find(ctx)?.Person.Id ?? Token(ctx) ?? "anonymous";

        public List<string> SelectedFor(HttpContext ctx)
        {
            var key = CallerKey(ctx);
            if (Selected.TryGetValue(key, out var list)) return list;
            var home = Find(ctx)?.Person.HomeAreaId;
            return home != null ? new List<string> { home } : new List<string>();
        }

        public void RemovePerson(string personId)
        {
            Persons.Remove(personId);
            Selected.Remove(personId);
            foreach (var t in TokenToPerson.Where(kv => kv.Value == personId).Select(kv => kv.Key).ToList())
                TokenToPerson.Remove(t);
            foreach (var a in AccountToPerson.Where(kv => kv.Value == personId).Select(kv => kv.Key).ToList())
                AccountToPerson.Remove(a);
        }

        // ---- legal texts ----
        public ClientLegalTextAcceptance AcceptanceOf(PersonData p, ClientLegalText t) =>
            p != null && p.Accepted.TryGetValue(t.LegalTextIdentifier, out var ts)
                ? new ClientLegalTextAcceptance { Id = p.Person.Id + "-" + t.LegalTextIdentifier, Timestamp = ts }
                : null;

        public ClientLegalTextStatus LegalStatus(PersonData p)
        {
            var texts = Seed.LegalTexts.OrderBy(t => t.OrderValue ?? 0).ToList();
            var accepted = texts.Where(t => AcceptanceOf(p, t) != null).Select(t => t.With(AcceptanceOf(p, t))).ToList();
            // Every text not accepted yet is open, the optional ones too: the app keeps only the texts
            // of the two lists (LegalService.PersistLegalTextsAsync) and picks the required ones itself.
            var open = texts.Where(t => AcceptanceOf(p, t) == null).Select(t => t.With(null)).ToList();
            return new ClientLegalTextStatus
            {
                Id = "legalTextStatus-" + (p?.Person.Id ?? "anonymous"),
                AcceptedLegalTexts = accepted,
                OpenLegalTexts = open,
                AllRequiredAccepted = open.All(t => t.Required != true)
            };
        }

        // ---- score ----
        /// <summary>Books the points seed.json's scoreRules give for what the person did (call under Lock).</summary>
        public void Credit(PersonData p, string kind, int times = 1)
        {
            if (p == null || !Seed.ScoreRules.TryGetValue(kind, out var rule)) return;
            for (var i = 0; i < times; i++)
                p.Score.Add(new ScoreEntry { Id = Guid.NewGuid().ToString(), Kind = kind, Text = rule.Text, Amount = rule.Amount, Timestamp = Now() });
        }

        public static int Balance(PersonData p) => p.Score.Sum(e => e.Amount);

        /// <summary>When the level was reached (ms), or null: by the score balance and/or by how often an action was done.</summary>
        public static long? Reached(PersonData p, AchievementLevelSeed l)
        {
            int sum = 0, count = 0;
            foreach (var e in p.Score)
            {
                sum += e.Amount;
                if (e.Kind == l.Action) count++;
                if (sum >= l.MinScore && (l.Action == null || count >= Math.Max(1, l.Count))) return e.Timestamp;
            }
            return null;
        }

        // ---- push ----
        public List<ClientPushCategoryUserSetting> PushSettings(PersonData p) =>
            Seed.PushCategories.OrderBy(c => c.OrderValue ?? 0).Select(c =>
            {
                var s = c.Copy();
                if (p != null && p.PushLoud.TryGetValue(c.Id, out var loud)) s.LoudPushEnabled = loud;
                return s;
            }).ToList();

        // The FCM stand-in: the messages sent to each device token, kept until the device fetches them.
        public readonly Dictionary<string, List<Dictionary<string, string>>> PushSent = new Dictionary<string, List<Dictionary<string, string>>>();

        /// <summary>Sends a push message from the person fromId to the person's FCM endpoints, as the platform does
        /// through FCM; none when the person blocked the sender, silent (no message to show) when it has none or
        /// the person turned the push category's loud push off (call under Lock).</summary>
        public void Push(PersonData p, string fromId, string categoryId, string eventName, object pushEvent, string message)
        {
            if (p.Blocked.Contains(fromId)) return;
            var data = new Dictionary<string, string> { ["eventName"] = eventName, ["event"] = JsonSerializer.Serialize(pushEvent) };
            if (message != null && PushSettings(p).FirstOrDefault(c => c.Id == categoryId)?.LoudPushEnabled != false) data["message"] = message;
            foreach (var token in p.PushEndpoints.Where(e => e.StartsWith("FCM:")).Select(e => e.Substring(4)))
            {
                if (!PushSent.TryGetValue(token, out var sent)) PushSent[token] = sent = new List<Dictionary<string, string>>();
                sent.Add(data);
            }
        }

        // ---- features ----
        public List<ClientFeature> Features(bool? onlyEnabled) =>
            Seed.Features.Where(f => onlyEnabled != true || f.Enabled == true).ToList();

        // ---- version ----
        public ClientAppVariantVersionCheckResult CheckVersion(string version)
        {
            var ok = ParseVersion(version) >= ParseVersion(Seed.MinimumVersion ?? "0");
            return new ClientAppVariantVersionCheckResult
            {
                Supported = ok,
                Text = ok ? null : (Seed.VersionText ?? "Please update the app."),
                Url = ok ? null : Seed.VersionUrl
            };
        }

        public static Version ParseVersion(string v)
        {
            var parts = (v ?? "0").Split('.', '-', '+', ' ').Take(4)
                .Select(s => new string(s.TakeWhile(char.IsDigit).ToArray()))
                .TakeWhile(s => s.Length > 0).Select(int.Parse).ToList();
            while (parts.Count < 4) parts.Add(0);
            return new Version(parts[0], parts[1], parts[2], parts[3]);
        }

        // ---- geo areas ----
        public static double DistanceKm(GpsLocation a, double lat, double lon)
        {
            if (a == null) return double.MaxValue;
            double r = Math.PI / 180, dLat = (a.Latitude - lat) * r, dLon = (a.Longitude - lon) * r;
            double h = Math.Sin(dLat / 2) * Math.Sin(dLat / 2) +
                       Math.Cos(lat * r) * Math.Cos(a.Latitude * r) * Math.Sin(dLon / 2) * Math.Sin(dLon / 2);
            return 6371 * 2 * Math.Atan2(Math.Sqrt(h), Math.Sqrt(1 - h));
        }

        public static ClientGeoArea ToClient(GeoAreaNode n, bool boundary, bool children = true) => new ClientGeoArea
        {
            Id = n.Id,
            Name = n.Name,
            Center = n.Center,
            GeoAreaType = n.GeoAreaType,
            BoundaryPoints = boundary ? n.BoundaryPoints : null,
            ChildGeoAreas = children && !n.Leaf ? n.ChildGeoAreas.Select(c => ToClient(c, boundary)).ToList() : null
        };

        /// <summary>Exchange model; childDepth limits how many child levels are included (-1 all).
        /// include, when given, decides which children are kept.</summary>
        public static ClientGeoAreaExchangeModel ToExchange(GeoAreaNode n, string homeId, int childDepth,
            Func<GeoAreaNode, bool> include = null) => new ClientGeoAreaExchangeModel
        {
            Id = n.Id,
            Name = n.Name,
            Center = n.Center,
            GeoAreaType = n.GeoAreaType,
            CustomAttributes = n.CustomAttributes,
            Depth = n.Depth,
            Leaf = n.Leaf,
            HomeArea = homeId != null && homeId == n.Id,
            ParentGeoAreaId = n.ParentId,
            ChildGeoAreas = childDepth == 0 || n.Leaf ? null
                : n.ChildGeoAreas.Where(c => include == null || include(c))
                    .Select(c => ToExchange(c, homeId, childDepth < 0 ? -1 : childDepth - 1, include)).ToList()
        };

        public IEnumerable<GeoAreaNode> Leaves => Areas.Values.Where(a => a.Leaf);

        public bool IsAncestorOrSelf(GeoAreaNode ancestor, GeoAreaNode n)
        {
            for (var c = n; c != null; c = c.ParentId != null ? Areas[c.ParentId] : null)
                if (c == ancestor) return true;
            return false;
        }

        public static ErrorResponse Error(HttpContext ctx, int status, string error, string message) => new ErrorResponse
        {
            Status = status.ToString(),
            Error = error,
            Type = error,
            Message = message,
            Detail = message,
            Exception = "de.welverel.vellania.dd.platform." + error,
            Path = ctx.Request.Path,
            Timestamp = Now()
        };
    }
}
