// Stand-in for the platform's REST API: the paths of DorfFunkShared's chat, group, organisation,
// convenience and verification clients. Chats and groups are kept in memory in Communication
// (its own lock); State is read for the caller's person, and a chat message is pushed through it to
// the chat's other participants. A chat started on a post or a
// comment is held between the caller and the author, found by asking this server's own
// /grapevine/post/{id} or /grapevine/comment/{id} with the caller's token. Organisations and
// conveniences are seeded below. Groups with accessibility APPROVAL_REQUIRED keep a join as a
// pending request until an admin accepts it (DorfFunkShared calls no path for that: the platform's admins
// accept outside the app, here through POST /grapevine/event/groupPendingJoinAcceptRequest
// {groupId, personIdToAccept}, the path of DorfFunkShared's ClientGroupPendingJoinAcceptRequest). A group's
// posts are GrapevineEndpoints'; the group paths hand it the group ids. Handlers that answer a Task take a
// CancellationToken too, so they are not taken as a RequestDelegate whose IResult would go unwritten.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;

namespace Backend
{
    /// <summary>
    /// Map creates one Communication store and registers every route on it, so the store lives only
    /// as long as that app, and RemoveChatParticipationsOf stays null until Map has run. Each
    /// handler first resolves the caller through State and then takes c.Lock; helpers called under
    /// c.Lock (Add, ChatFor, Person, Blocks, Logo) take s.Lock inside it, so the locks are always
    /// taken c.Lock first and s.Lock second. A body that is not valid JSON becomes a default
    /// JsonElement, on which Str and Long give null, so such requests end in the handlers'
    /// missing-attribute or not-found answers. Deleting a group only sets its Deleted flag, and
    /// OnGroup then answers not-found for it.
    /// </summary>
    public class Communication
    {
        public class Participant { public string Id, PersonId; public long? ReadTime, ReceivedTime; }
        public class Message { public string Id, ChatId, SenderId, Text, ReferencedEntityId, ReferencedEntityName; public long Created, SentTime; }
        public class Chat
        {
            public string Id, Subject; // Subject: the post or comment id the chat was started on
            public List<Participant> Participants = new List<Participant>();
            public List<Message> Messages = new List<Message>();
            public Dictionary<string, string> FlaggedBy = new Dictionary<string, string>(); // person -> comment
        }
        public class Group
        {
            public string Id, Name, ShortName, Description, Accessibility, ContentVisibility, Visibility, MainGeoAreaId;
            public string LogoId; // the logo's temporary media item id (State.Media)
            public List<string> GeoAreaIds = new List<string>();
            public bool Deleted;
            public List<string> Members = new List<string>(); // in the order they joined
            public HashSet<string> Admins = new HashSet<string>();
            public Dictionary<string, string> Pending = new Dictionary<string, string>(); // person -> introduction
            public Dictionary<string, string> FlaggedBy = new Dictionary<string, string>();
        }

        public readonly object Lock = new object();
        public readonly Dictionary<string, Chat> Chats = new Dictionary<string, Chat>();
        public readonly Dictionary<string, Message> Messages = new Dictionary<string, Message>();
        public readonly Dictionary<string, Group> Groups = new Dictionary<string, Group>();
        public readonly Dictionary<string, int> VerificationMailsSent = new Dictionary<string, int>(); // person -> count
    }

    public static class CommunicationEndpoints
    {
        /// <summary>Takes the person out of the chats they take part in, as their account is deleted (set in Map, which keeps the chats).</summary>
        public static Action<string> RemoveChatParticipationsOf;

        public static readonly object[] Organizations =
        {
            new
            {
                id = "0f3c2a10-0000-4000-8000-0000000000a1", name = "Freiwillige Feuerwehr Eppenbrunn",
                description = "Die Feuerwehr hilft bei Brand, Unfall und Unwetter.", locationDescription = "Gerätehaus an der Hauptstraße",
                address = new { id = "addr-ffw", name = "Feuerwehrgerätehaus", street = "Hauptstraße 12", zip = "66957", city = "Eppenbrunn" },
                emailAddress = "feuerwehr@eppenbrunn.example", phone = "06335 112", url = "https://feuerwehr.eppenbrunn.example",
                facts = new[] { new { name = "Gegründet", value = "1887" }, new { name = "Mitglieder", value = "34" } },
                persons = new[] { new { id = "ffw-1", category = "Leitung", name = "Jonas Weber", position = "Wehrführer" } },
                tags = new[] { "EMERGENCY_AID", "VOLUNTEERING" }
            },
            new
            {
                id = "0f3c2a10-0000-4000-8000-0000000000a2", name = "Nachbarschaftshilfe Südwestpfalz",
                description = "Ehrenamtliche helfen beim Einkauf, bei Fahrten und im Garten.", locationDescription = "Bürgerhaus",
                address = new { id = "addr-nbh", name = "Bürgerhaus", street = "Schulstraße 3", zip = "66957", city = "Eppenbrunn" },
                emailAddress = "hilfe@nachbarn.example", phone = "06335 4711", url = "https://nachbarn.example",
                facts = new[] { new { name = "Helfende", value = "21" } },
                persons = new[] { new { id = "nbh-1", category = "Kontakt", name = "Maria Keller", position = "Koordination" } },
                tags = new[] { "VOLUNTEERING" }
            }
        };

        public static readonly object[] Conveniences =
        {
            new
            {
                id = "0f3c2a10-0000-4000-8000-0000000000c1", name = "Bürgerbus",
                description = "Der Bürgerbus fährt dienstags und freitags nach Pirmasens.", organizationName = "Nachbarschaftshilfe Südwestpfalz",
                url = "https://nachbarn.example/buergerbus", urlLabel = "Fahrplan"
            },
            new
            {
                id = "0f3c2a10-0000-4000-8000-0000000000c2", name = "Rauchmelder-Check",
                description = "Die Feuerwehr prüft kostenlos die Rauchmelder in Ihrem Haus.", organizationName = "Freiwillige Feuerwehr Eppenbrunn",
                url = "https://feuerwehr.eppenbrunn.example/rauchmelder", urlLabel = "Termin vereinbaren"
            }
        };

        public static void Map(WebApplication app, State s)
        {
            var c = new Communication();
            RemoveChatParticipationsOf = personId =>
            {
                lock (c.Lock)
                    foreach (var ch in c.Chats.Values) ch.Participants.RemoveAll(p => p.PersonId == personId);
            };

            string Me(HttpContext ctx) { lock (s.Lock) return s.Find(ctx)?.Person.Id; }
            // True when the person blocked the other one (POST /filter/event/personBlockRequest).
            bool Blocks(string personId, string otherId) { lock (s.Lock) return s.Persons.TryGetValue(personId, out var d) && d.Blocked.Contains(otherId); }
            object Person(string id)
            {
                lock (s.Lock)
                {
                    var p = s.Persons.TryGetValue(id, out var d) ? d.Person : null;
                    return new { id, firstName = p?.FirstName, lastName = p?.LastName, status = p == null ? "DELETED" : "REGISTERED" };
                }
            }
            IResult Bad(HttpContext ctx, string error, string message) => Results.Json(State.Error(ctx, 400, error, message), statusCode: 400);
            IResult Forbidden(HttpContext ctx, string message) => Results.Json(State.Error(ctx, 403, "NotAuthorizedException", message), statusCode: 403);

            // ---- chats ----
            object Msg(Communication.Message m) => new
            {
                id = m.Id, chatId = m.ChatId, senderId = m.SenderId, message = m.Text, created = m.Created, sentTime = m.SentTime,
                autoGenerated = m.ReferencedEntityId != null, referencedEntityId = m.ReferencedEntityId, referencedEntityName = m.ReferencedEntityName
            };
            object ChatFor(Communication.Chat ch, string me)
            {
                var mine = ch.Participants.FirstOrDefault(p => p.PersonId == me);
                return new
                {
                    id = ch.Id,
                    chatParticipants = ch.Participants.Select(p => new { id = p.Id, person = Person(p.PersonId), receivedTime = p.ReceivedTime, readTime = p.ReadTime }).ToList(),
                    lastMessage = ch.Messages.Count == 0 ? null : Msg(ch.Messages[^1]),
                    unreadMessageCount = (long)ch.Messages.Count(m => m.SenderId != me && m.ReferencedEntityId == null && m.Created > (mine?.ReadTime ?? 0)),
                    filterStatus = ch.Participants.Any(p => Blocks(me, p.PersonId)) ? "BLOCKED" : ch.FlaggedBy.ContainsKey(me) ? "FLAGGED" : null
                };
            }
            Communication.Message Add(Communication.Chat ch, string sender, string text, long? sentTime, string id = null, string refId = null, string refName = null)
            {
                var now = State.Now();
                var m = new Communication.Message
                {
                    Id = id ?? Guid.NewGuid().ToString(), ChatId = ch.Id, SenderId = sender, Text = text, Created = now,
                    SentTime = sentTime ?? now, ReferencedEntityId = refId, ReferencedEntityName = refName
                };
                ch.Messages.Add(m);
                c.Messages[m.Id] = m;
                foreach (var p in ch.Participants) p.ReceivedTime = now;
                var from = ch.Participants.First(p => p.PersonId == sender);
                from.ReadTime = now;
                lock (s.Lock)
                    if (refId == null && s.Persons.TryGetValue(sender, out var me))
                        PushOthers(ch, from, "ClientChatMessageReceivedEvent",
                            new { chatId = ch.Id, messageId = m.Id, senderParticipantId = from.Id, senderPersonId = sender },
                            $"{me.Person.FirstName} {me.Person.LastName} hat dir privat gefunkt: {text}");
                return m;
            }
            // A chat push (category "Chat") to the chat's participants but the one it comes from (call under s.Lock).
            void PushOthers(Communication.Chat ch, Communication.Participant from, string eventName, object pushEvent, string message)
            {
                foreach (var p in ch.Participants.Where(p => p != from))
                    if (s.Persons.TryGetValue(p.PersonId, out var to))
                        s.Push(to, from.PersonId, "b2000000-0000-4000-8000-000000000003", eventName, pushEvent, message);
            }
            async Task<IResult> Start(HttpContext ctx, string kind, Func<Communication.Chat, object> answer)
            {
                var body = await Body(ctx);
                var me = Me(ctx);
                if (me == null) return Program.NoPerson(ctx);
                var subject = Str(body, kind + "Id");
                if (string.IsNullOrEmpty(subject)) return Bad(ctx, "InvalidEventAttributeException", kind + "Id is missing");
                var author = GrapevineEndpoints.AuthorOf(kind, subject);
                if (author == null) return Program.NotFound(ctx, kind == "post" ? "PostNotFoundException" : "CommentNotFoundException", "No " + kind + " " + subject);
                if (author == me) return Bad(ctx, "ChatStartWithOwnContentException", "A chat cannot be started on one's own " + kind);
                lock (c.Lock)
                {
                    var ch = c.Chats.Values.FirstOrDefault(x => x.Subject == subject && x.Participants.Any(p => p.PersonId == me));
                    if (ch == null)
                    {
                        ch = new Communication.Chat { Id = Guid.NewGuid().ToString(), Subject = subject };
                        foreach (var id in new[] { me, author })
                            ch.Participants.Add(new Communication.Participant { Id = Guid.NewGuid().ToString(), PersonId = id });
                        c.Chats[ch.Id] = ch;
                        // A new chat opens with the generated message that names the post or comment,
                        // just before the first message.
                        Add(ch, me, null, (Long(body, "sentTime") ?? State.Now()) - 1, null, subject, kind == "post" ? "Post" : "Comment");
                    }
                    var text = Str(body, "message");
                    if (!string.IsNullOrEmpty(text)) Add(ch, me, text, Long(body, "sentTime"));
                    return Results.Json(answer(ch));
                }
            }
            IResult InChat(HttpContext ctx, string chatId, Func<Communication.Chat, string, IResult> then)
            {
                var me = Me(ctx);
                if (me == null) return Program.NoPerson(ctx);
                lock (c.Lock)
                    return c.Chats.TryGetValue(chatId ?? "", out var ch) && ch.Participants.Any(p => p.PersonId == me) ? then(ch, me)
                        : Program.NotFound(ctx, "ChatNotFoundException", "No chat " + chatId + " of this person");
            }

            app.MapPost("/grapevine/chat/event/chatStartOnPostRequest", (HttpContext ctx, CancellationToken _) =>
                Start(ctx, "post", ch => new { chat = ChatFor(ch, Me(ctx)), postId = ch.Subject }));
            app.MapPost("/grapevine/chat/event/chatStartOnCommentRequest", (HttpContext ctx, CancellationToken _) =>
                Start(ctx, "comment", ch => new { chat = ChatFor(ch, Me(ctx)) }));
            app.MapGet("/grapevine/chat/own", (HttpContext ctx) =>
            {
                var me = Me(ctx);
                if (me == null) return Program.NoPerson(ctx);
                lock (c.Lock)
                    return Results.Json(c.Chats.Values.Where(ch => ch.Participants.Any(p => p.PersonId == me))
                        .OrderByDescending(ch => ch.Messages.Count == 0 ? 0 : ch.Messages[^1].Created).Select(ch => ChatFor(ch, me)).ToList());
            });
            app.MapGet("/communication/chat/message/{messageId}", (HttpContext ctx, string messageId) =>
            {
                string chatId;
                lock (c.Lock) chatId = c.Messages.TryGetValue(messageId, out var m) ? m.ChatId : null;
                return chatId == null ? Program.NotFound(ctx, "ChatMessageNotFoundException", "No message " + messageId)
                    : InChat(ctx, chatId, (ch, me) => Results.Json(Msg(c.Messages[messageId])));
            });
            app.MapGet("/communication/chat/{chatId}", (HttpContext ctx, string chatId) => InChat(ctx, chatId, (ch, me) => Results.Json(ChatFor(ch, me))));
            app.MapGet("/communication/chat/{chatId}/message", (HttpContext ctx, string chatId, long? from) =>
                InChat(ctx, chatId, (ch, me) => Results.Json(ch.Messages.Where(m => m.Created >= (from ?? 0)).Select(Msg).ToList())));
            app.MapPost("/communication/event/chatMessageSendRequest", async (HttpContext ctx, CancellationToken _) =>
            {
                var body = await Body(ctx);
                var text = Str(body, "message");
                return InChat(ctx, Str(body, "chatId"), (ch, me) => string.IsNullOrEmpty(text) ? Bad(ctx, "InvalidEventAttributeException", "message is empty")
                    : Results.Json(new { chatMessage = Msg(Add(ch, me, text, Long(body, "sentTime"), c.Messages.ContainsKey(Str(body, "messageId") ?? "") ? null : Str(body, "messageId"))) }));
            });
            app.MapPost("/communication/event/chatReadRequest", async (HttpContext ctx, CancellationToken _) =>
            {
                var body = await Body(ctx);
                return InChat(ctx, Str(body, "chatId"), (ch, me) =>
                {
                    var p = ch.Participants.First(x => x.PersonId == me);
                    p.ReadTime = Math.Max(p.ReadTime ?? 0, Long(body, "readTime") ?? State.Now());
                    lock (s.Lock)
                        PushOthers(ch, p, "ClientChatReadEvent", new { chatId = ch.Id, participantId = p.Id, readTime = p.ReadTime }, null);
                    return Results.Json(new { chatId = ch.Id, readTime = p.ReadTime });
                });
            });
            app.MapPost("/communication/event/chatFlagRequest", async (HttpContext ctx, CancellationToken _) =>
            {
                var body = await Body(ctx);
                return InChat(ctx, Str(body, "chatId"), (ch, me) => { ch.FlaggedBy[me] = Str(body, "comment"); return Results.Json(new { chatId = ch.Id }); });
            });

            // ---- groups ----
            string Status(Communication.Group g, string me) => g.Members.Contains(me) ? "APPROVED" : g.Pending.ContainsKey(me) ? "PENDING" : "NOT_MEMBER";
            // The group's logo, served as a post's images are.
            object Logo(HttpContext ctx, string tempMediaId) { lock (s.Lock) return s.MediaItem(ctx, tempMediaId); }
            object GroupFor(HttpContext ctx, Communication.Group g, string me) => new
            {
                deleted = g.Deleted, description = g.Description, geoAreaIds = g.GeoAreaIds, id = g.Id, logo = Logo(ctx, g.LogoId), mainGeoAreaId = g.MainGeoAreaId,
                memberCount = (long)g.Members.Count, name = g.Name, shortName = g.ShortName, accessibility = g.Accessibility,
                contentVisibility = g.ContentVisibility, filterStatus = g.FlaggedBy.ContainsKey(me) ? "FLAGGED" : null,
                membershipStatus = Status(g, me), visibility = g.Visibility
            };
            void Apply(Communication.Group g, JsonElement b)
            {
                g.Name = Str(b, "name") ?? g.Name;
                g.ShortName = Str(b, "shortName") ?? g.ShortName;
                g.Description = Str(b, "description") ?? g.Description;
                g.Accessibility = Str(b, "groupAccessibility") ?? g.Accessibility ?? "PUBLIC";
                g.ContentVisibility = Str(b, "groupContentVisibility") ?? g.ContentVisibility ?? "ANYONE";
                g.Visibility = Str(b, "groupVisibility") ?? g.Visibility ?? "ANYONE";
                g.MainGeoAreaId = Str(b, "mainGeoAreaId") ?? g.MainGeoAreaId;
                if (b.TryGetProperty("includedGeoAreaIds", out var inc) && inc.ValueKind == JsonValueKind.Array)
                {
                    var excluded = b.TryGetProperty("excludedGeoAreaIds", out var exc) && exc.ValueKind == JsonValueKind.Array
                        ? exc.EnumerateArray().Select(e => e.GetString()).ToHashSet() : new HashSet<string>();
                    g.GeoAreaIds = inc.EnumerateArray().Select(e => e.GetString()).Where(id => !excluded.Contains(id)).Distinct().ToList();
                }
                if (g.MainGeoAreaId != null && !g.GeoAreaIds.Contains(g.MainGeoAreaId)) g.GeoAreaIds.Insert(0, g.MainGeoAreaId);
                // The logo: uploaded as a temporary media item (logoTemporaryMediaItemId on creation, the logo
                // placeholder's temporaryMediaItemId on change); a change keeps the logo its placeholder names
                // by mediaItemId and removes it when there is no placeholder.
                var logo = b.TryGetProperty("logo", out var l) ? l : default;
                g.LogoId = Str(b, "logoTemporaryMediaItemId") ?? Str(logo, "temporaryMediaItemId") ?? (Str(logo, "mediaItemId") != null ? g.LogoId : null);
            }
            // Runs then on the group named by groupId (from the path or the body), under the lock.
            IResult OnGroup(HttpContext ctx, string groupId, bool adminOnly, Func<Communication.Group, string, IResult> then)
            {
                var me = Me(ctx);
                if (me == null) return Program.NoPerson(ctx);
                lock (c.Lock)
                {
                    if (!c.Groups.TryGetValue(groupId ?? "", out var g) || g.Deleted)
                        return Program.NotFound(ctx, "GroupNotFoundException", "No group " + groupId);
                    return adminOnly && !g.Admins.Contains(me) ? Forbidden(ctx, "Only an admin of the group may do this") : then(g, me);
                }
            }
            async Task<IResult> OnGroupEvent(HttpContext ctx, bool adminOnly, Func<Communication.Group, string, JsonElement, IResult> then)
            {
                var body = await Body(ctx);
                return OnGroup(ctx, Str(body, "groupId"), adminOnly, (g, me) => then(g, me, body));
            }
            object PersonList(IEnumerable<string> ids) => ids.Select(Person).ToList();

            app.MapGet("/grapevine/group", (HttpContext ctx) =>
            {
                var me = Me(ctx);
                if (me == null) return Program.NoPerson(ctx);
                lock (c.Lock)
                    return Results.Json(c.Groups.Values.Where(g => !g.Deleted && (g.Visibility != "MEMBERS" || g.Members.Contains(me) || g.Pending.ContainsKey(me)))
                        .OrderBy(g => g.Name).Select(g => GroupFor(ctx, g, me)).ToList());
            });
            // Posts of groups live with the posts (GrapevineEndpoints.GroupPosts); a group whose content only
            // its members see shows others an empty page.
            object EmptyPage(HttpContext ctx) => new
            {
                id = Guid.NewGuid().ToString(), content = new object[0], first = true, last = true, number = 0, numberOfElements = 0,
                size = int.TryParse(ctx.Request.Query["size"], out var size) ? size : 20, totalElements = 0L, totalPages = 0
            };
            app.MapGet("/grapevine/group/post", (HttpContext ctx) =>
            {
                var me = Me(ctx);
                if (me == null) return Program.NoPerson(ctx);
                List<string> ids;
                lock (c.Lock) ids = c.Groups.Values.Where(g => !g.Deleted && g.Members.Contains(me)).Select(g => g.Id).ToList();
                return GrapevineEndpoints.GroupPosts(ctx, ids);
            });
            app.MapGet("/grapevine/group/{groupId}", (HttpContext ctx, string groupId) => OnGroup(ctx, groupId, false, (g, me) => Results.Json(GroupFor(ctx, g, me))));
            app.MapGet("/grapevine/group/{groupId}/post", (HttpContext ctx, string groupId) =>
                OnGroup(ctx, groupId, false, (g, me) => g.ContentVisibility == "MEMBERS" && !g.Members.Contains(me) ? Results.Json(EmptyPage(ctx)) : null)
                ?? GrapevineEndpoints.GroupPosts(ctx, new List<string> { groupId }));
            app.MapGet("/grapevine/group/{groupId}/admin", (HttpContext ctx, string groupId) =>
                OnGroup(ctx, groupId, false, (g, me) => Results.Json(PersonList(g.Members.Where(g.Admins.Contains)))));
            app.MapGet("/grapevine/group/{groupId}/member", (HttpContext ctx, string groupId, int? page, int? size) => OnGroup(ctx, groupId, false, (g, me) =>
            {
                int n = Math.Max(0, page ?? 0), k = Math.Max(1, size ?? 20), total = g.Members.Count, pages = (total + k - 1) / k;
                var content = g.Members.Skip(n * k).Take(k).ToList();
                return Results.Json(new
                {
                    id = g.Id + "-members-" + n + "-" + k, groupId = g.Id, content = PersonList(content), number = n, size = k,
                    numberOfElements = content.Count, totalElements = (long)total, totalPages = pages, first = n == 0, last = n >= pages - 1
                });
            }));
            app.MapPost("/grapevine/event/groupCreateRequest", async (HttpContext ctx, CancellationToken _) =>
            {
                var body = await Body(ctx);
                var me = Me(ctx);
                if (me == null) return Program.NoPerson(ctx);
                if (string.IsNullOrWhiteSpace(Str(body, "name"))) return Bad(ctx, "InvalidEventAttributeException", "name is missing");
                lock (c.Lock)
                {
                    var g = new Communication.Group { Id = Guid.NewGuid().ToString() };
                    Apply(g, body);
                    g.Members.Add(me);
                    g.Admins.Add(me);
                    c.Groups[g.Id] = g;
                    return Results.Json(new { createdGroup = GroupFor(ctx, g, me) });
                }
            });
            app.MapPost("/grapevine/event/groupChangeRequest", (HttpContext ctx, CancellationToken _) =>
                OnGroupEvent(ctx, true, (g, me, b) => { Apply(g, b); return Results.Json(new { updatedGroup = GroupFor(ctx, g, me) }); }));
            app.MapPost("/grapevine/event/groupJoinRequest", (HttpContext ctx, CancellationToken _) => OnGroupEvent(ctx, false, (g, me, b) =>
            {
                if (!g.Members.Contains(me))
                {
                    if (g.Accessibility == "APPROVAL_REQUIRED") g.Pending[me] = Str(b, "memberIntroductionText");
                    else g.Members.Add(me);
                }
                return Results.Json(new { group = GroupFor(ctx, g, me) });
            }));
            app.MapPost("/grapevine/event/groupPendingJoinAcceptRequest", (HttpContext ctx, CancellationToken _) => OnGroupEvent(ctx, true, (g, me, b) =>
            {
                var person = Str(b, "personIdToAccept");
                if (person == null || !g.Pending.Remove(person))
                    return Program.NotFound(ctx, "GroupMembershipNotFoundException", "No pending request of " + person);
                g.Members.Add(person);
                return Results.Json(new { groupId = g.Id, personIdAccepted = person });
            }));
            app.MapPost("/grapevine/event/groupLeaveRequest", (HttpContext ctx, CancellationToken _) => OnGroupEvent(ctx, false, (g, me, b) =>
            {
                if (g.Admins.Contains(me) && g.Admins.Count == 1 && g.Members.Count > 1)
                    return Bad(ctx, "GroupLastAdminLeaveException", "The last admin cannot leave a group with members");
                g.Members.Remove(me);
                g.Admins.Remove(me);
                g.Pending.Remove(me);
                return Results.Json(new { group = GroupFor(ctx, g, me) });
            }));
            app.MapPost("/grapevine/event/groupDeleteRequest", (HttpContext ctx, CancellationToken _) =>
                OnGroupEvent(ctx, true, (g, me, b) => { g.Deleted = true; return Results.Json(new { groupId = g.Id }); }));
            app.MapPost("/grapevine/event/groupFlagRequest", (HttpContext ctx, CancellationToken _) =>
                OnGroupEvent(ctx, false, (g, me, b) => { g.FlaggedBy[me] = Str(b, "comment"); return Results.Json(new { groupId = g.Id }); }));

            // ---- organisations and conveniences (seeded) ----
            IResult Seeded(HttpContext ctx, object[] all, string id, string error) =>
                all.FirstOrDefault(o => (string)o.GetType().GetProperty("id").GetValue(o) == id) is object found ? Results.Json(found)
                    : Program.NotFound(ctx, error, "No entry " + id);
            app.MapGet("/grapevine/organization", () => Results.Json(Organizations));
            app.MapGet("/grapevine/organization/{organizationId}", (HttpContext ctx, string organizationId) =>
                Seeded(ctx, Organizations, organizationId, "OrganizationNotFoundException"));
            app.MapGet("/grapevine/convenience", () => Results.Json(Conveniences));
            app.MapGet("/grapevine/convenience/{convenienceId}", (HttpContext ctx, string convenienceId) =>
                Seeded(ctx, Conveniences, convenienceId, "ConvenienceNotFoundException"));

            // ---- verification ----
            app.MapPost("/person/event/personResendVerificationEmailRequest", (HttpContext ctx, CancellationToken _) =>
            {
                var me = Me(ctx);
                if (me == null) return Program.NoPerson(ctx);
                lock (c.Lock)
                {
                    c.VerificationMailsSent[me] = c.VerificationMailsSent.GetValueOrDefault(me) + 1;
                    return Results.Json(new { personId = me, sent = c.VerificationMailsSent[me] });
                }
            });
        }

        private static async Task<JsonElement> Body(HttpContext ctx)
        {
            try
            {
                using var doc = await JsonDocument.ParseAsync(ctx.Request.Body);
                return doc.RootElement.Clone();
            }
            catch (JsonException)
            {
                return default;
            }
        }

        private static string Str(JsonElement e, string name) =>
            e.ValueKind == JsonValueKind.Object && e.TryGetProperty(name, out var v)
                ? v.ValueKind == JsonValueKind.String ? v.GetString() : v.ValueKind == JsonValueKind.Null ? null : v.GetRawText()
                : null;

        private static long? Long(JsonElement e, string name) =>
            e.ValueKind == JsonValueKind.Object && e.TryGetProperty(name, out var v) && v.ValueKind == JsonValueKind.Number ? v.GetInt64() : null;
    }
}
