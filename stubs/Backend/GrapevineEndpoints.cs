// Stand-in for the platform's REST API: the grapevine's posts (gossip, offer, seeking, news item,
// happening, suggestion, special post) per geo area and group, the feeds (paged per type and geo
// area, own, own activity, time window, search), comments, likes, flags, happening participation,
// suggestion categories and withdrawal, post views and documents (temporary uploads, attached to
// posts and comments). Kept in memory here, under this file's own lock; State is only read (the
// caller's person, selected geo areas, temporary media), its score ledger booked (POST_CREATED) and
// a push sent to a post's author when another person, whom the author has not blocked, comments on it.
// News items come from the platform's news sources, not the app: POST /grapevine/newsItem stands
// for such a source publishing one ({text, geoAreaId, url, authorName, siteName}).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json.Nodes;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;

namespace Backend
{
    public static class GrapevineEndpoints
    {
        private class Post
        {
            public string Id, Type, CreatorId, GeoAreaId, GroupId, SuggestionStatus = "OPEN";
            public long Created, LastModified, LastComment;
            public bool Deleted;
            public JsonObject Fields = new JsonObject();          // text and the type's own fields
            public List<string> ImageIds = new List<string>();    // temporary media item ids (State.Media)
            public List<string> DocumentIds = new List<string>();
            public HashSet<string> LikedBy = new HashSet<string>(), FlaggedBy = new HashSet<string>(), Participants = new HashSet<string>();
            public List<string> ParticipantOrder = new List<string>();
        }

        private class Comment
        {
            public string Id, PostId, CreatorId, ReplyToId, Text;
            public long Created, LastModified;
            public bool Deleted;
            public List<string> ImageIds = new List<string>(), DocumentIds = new List<string>();
            public HashSet<string> LikedBy = new HashSet<string>(), FlaggedBy = new HashSet<string>();
        }

        private class Document
        {
            public string Id, TempId, Owner, Title, Description, FileName, ContentType;
            public byte[] Bytes;
            public long Expires;
        }

        private static readonly object Lock = new object();
        private static readonly Dictionary<string, Post> Posts = new Dictionary<string, Post>();
        private static readonly Dictionary<string, Comment> Comments = new Dictionary<string, Comment>();
        private static readonly Dictionary<string, Document> Documents = new Dictionary<string, Document>(); // by document id
        private static readonly Dictionary<string, string> TempDocuments = new Dictionary<string, string>(); // temp id -> document id
        public static readonly Dictionary<string, List<(string PersonId, long Overview, long Detail)>> Views =
            new Dictionary<string, List<(string, long, long)>>();
        private const long TempLifetime = 24 * 3600 * 1000;
        /// <summary>The page of the caller's visible posts in the given groups (CommunicationEndpoints knows the groups).</summary>
        public static Func<HttpContext, List<string>, IResult> GroupPosts;

        private static readonly (string Id, string DisplayName, string ShortName)[] SuggestionCategories =
        {
            ("suggestion-category-road", "Straßen und Wege", "Wege"),
            ("suggestion-category-green", "Grünflächen", "Grün"),
            ("suggestion-category-other", "Sonstiges", "Sonstiges")
        };

        private static readonly Dictionary<string, string> TypeKey = new Dictionary<string, string>
        {
            ["GOSSIP"] = "gossip", ["NEWS_ITEM"] = "newsItem", ["HAPPENING"] = "happening", ["OFFER"] = "offer",
            ["SEEKING"] = "seeking", ["SUGGESTION"] = "suggestion", ["SPECIAL_POST"] = "specialPost"
        };

        // Request members that steer the request rather than being the post's fields.
        private static readonly HashSet<string> Meta = new HashSet<string>
        {
            "temporaryMediaItemIds", "temporaryDocumentItemIds", "temporaryId", "useEmptyFields", "mediaItemPlaceHolders",
            "documentItemPlaceHolders", "postId", "gossipId", "suggestionCategoryId", "removeCustomAddress", "groupId"
        };

        /// <summary>Who wrote the post ("post") or comment ("comment"); null when there is none.</summary>
        internal static string AuthorOf(string kind, string id)
        {
            lock (Lock)
            {
                return kind == "post"
                    ? Posts.TryGetValue(id, out var post) && !post.Deleted ? post.CreatorId : null
                    : Comments.TryGetValue(id, out var comment) ? comment.CreatorId : null;
            }
        }

        /// <summary>Removes the person's posts and comments, as their account is deleted.</summary>
        internal static void RemovePostsAndCommentsOf(string personId)
        {
            lock (Lock)
            {
                foreach (var id in Posts.Values.Where(p => p.CreatorId == personId).Select(p => p.Id).ToList()) Posts.Remove(id);
                foreach (var id in Comments.Values.Where(c => c.CreatorId == personId).Select(c => c.Id).ToList()) Comments.Remove(id);
            }
        }

        public static void Map(WebApplication app, State s)
        {
            IResult Bad(HttpContext ctx, string error, string message) =>
                Results.Json(State.Error(ctx, 400, error, message), statusCode: 400);
            IResult NoPost(HttpContext ctx, string id) =>
                Results.Json(State.Error(ctx, 404, "POST_NOT_FOUND", "No such post: " + id), statusCode: 404);

            // Runs answer(person) under both locks (State's first), or the answer for a missing person.
            IResult As(HttpContext ctx, Func<PersonData, IResult> answer)
            {
                lock (s.Lock) lock (Lock)
                {
                    var p = s.Find(ctx);
                    return p == null ? Program.NoPerson(ctx) : answer(p);
                }
            }

            async Task<JsonObject> Body(HttpContext ctx)
            {
                try { return await System.Text.Json.JsonSerializer.DeserializeAsync<JsonObject>(ctx.Request.Body) ?? new JsonObject(); }
                catch (System.Text.Json.JsonException) { return new JsonObject(); }
            }

            string Str(JsonObject b, string name) => b[name] is JsonValue v && v.TryGetValue<string>(out var x) ? x : null;
            List<string> Strs(JsonObject b, string name) => b[name] is JsonArray a
                ? a.Select(n => n?.GetValue<string>()).Where(x => x != null).ToList() : new List<string>();

            object Person(string id)
            {
                if (id == null || !s.Persons.TryGetValue(id, out var p)) return id == null ? null : new { id };
                return new { id, firstName = p.Person.FirstName, lastName = p.Person.LastName };
            }

            object Doc(HttpContext ctx, Document d) => new
            {
                id = d.Id, title = d.Title, description = d.Description, mediaType = d.ContentType, fileName = d.FileName,
                url = ctx.Request.Scheme + "://" + ctx.Request.Host + "/grapevine/document/" + d.Id + "/file"
            };

            int CommentCount(Post post) => Comments.Values.Count(c => c.PostId == post.Id && !c.Deleted);

            JsonObject ToClient(HttpContext ctx, Post post, string me)
            {
                var inner = (JsonObject)post.Fields.DeepClone();
                inner["id"] = post.Id;
                inner["created"] = post.Created;
                inner["lastModified"] = post.LastModified;
                if (post.LastComment > 0) inner["lastComment"] = post.LastComment;
                inner["commentCount"] = CommentCount(post);
                inner["geoAreaId"] = post.GeoAreaId;
                if (post.GroupId != null) inner["groupId"] = post.GroupId;
                if (post.Type != "NEWS_ITEM") inner["creator"] = System.Text.Json.JsonSerializer.SerializeToNode(Person(post.CreatorId));
                inner["likeCount"] = post.LikedBy.Count;
                inner["liked"] = me != null && post.LikedBy.Contains(me);
                inner["commentsAllowed"] = true;
                if (me != null && post.FlaggedBy.Contains(me)) inner["filterStatus"] = "FLAGGED";
                Files(ctx, inner, post.ImageIds, post.DocumentIds);
                if (post.Type == "HAPPENING")
                {
                    inner["participantCount"] = post.Participants.Count;
                    inner["participated"] = me != null && post.Participants.Contains(me);
                }
                if (post.Type == "SUGGESTION") inner["suggestionStatus"] = post.SuggestionStatus;
                return new JsonObject { ["id"] = post.Id, ["type"] = post.Type, [TypeKey[post.Type]] = inner };
            }

            // A post's or comment's images and attachments, as the client reads them.
            void Files(HttpContext ctx, JsonObject into, List<string> imageIds, List<string> documentIds)
            {
                into["images"] = System.Text.Json.JsonSerializer.SerializeToNode(imageIds.Select(i => s.MediaItem(ctx, i)).Where(i => i != null).ToList());
                into["attachments"] = System.Text.Json.JsonSerializer.SerializeToNode(documentIds
                    .Where(Documents.ContainsKey).Select(d => Doc(ctx, Documents[d])).ToList());
            }

            JsonObject CommentToClient(HttpContext ctx, Comment c, string me)
            {
                var o = new JsonObject
                {
                    ["id"] = c.Id, ["postId"] = c.PostId, ["created"] = c.Created, ["lastModified"] = c.LastModified,
                    ["deleted"] = c.Deleted, ["text"] = c.Deleted ? null : c.Text,
                    ["creator"] = System.Text.Json.JsonSerializer.SerializeToNode(Person(c.CreatorId)),
                    ["likeCount"] = c.LikedBy.Count, ["liked"] = me != null && c.LikedBy.Contains(me)
                };
                if (c.ReplyToId != null && Comments.TryGetValue(c.ReplyToId, out var r))
                    o["replyTo"] = System.Text.Json.JsonSerializer.SerializeToNode(Person(r.CreatorId));
                if (me != null && c.FlaggedBy.Contains(me)) o["filterStatus"] = "FLAGGED";
                Files(ctx, o, c.ImageIds, c.DocumentIds);
                return o;
            }

            long Activity(Post p) => Math.Max(p.Created, Math.Max(p.LastModified, p.LastComment));

            IResult Page(HttpContext ctx, IEnumerable<Post> posts, string me, int page, int size, string postType, string pageKind)
            {
                var all = posts.ToList();
                size = size <= 0 ? 15 : size;
                var content = all.Skip(page * size).Take(size).Select(p => ToClient(ctx, p, me)).ToList();
                var totalPages = (all.Count + size - 1) / size;
                return Results.Json(new
                {
                    content, first = page == 0, last = page >= totalPages - 1, number = page, numberOfElements = content.Count,
                    size, totalElements = all.Count, totalPages, postType, pageType = pageKind
                });
            }

            int Int(HttpContext ctx, string name, int fallback) => int.TryParse(ctx.Request.Query[name], out var v) ? v : fallback;
            long? Long(HttpContext ctx, string name) => long.TryParse(ctx.Request.Query[name], out var v) ? v : null;

            IEnumerable<Post> Visible(PersonData p) => Posts.Values.Where(x => !x.Deleted && !p.Blocked.Contains(x.CreatorId ?? ""));

            IEnumerable<Post> Sorted(IEnumerable<Post> posts, string sortType) => sortType switch
            {
                // Posts made in the same millisecond: the later one first, as the posts keep their order.
                "CREATED" => posts.Select((x, i) => (x, i)).OrderByDescending(t => t.x.Created).ThenByDescending(t => t.i).Select(t => t.x),
                "HAPPENING_START" => posts.OrderBy(x => (long?)x.Fields["startTime"]?.GetValue<long>() ?? long.MaxValue),
                _ => posts.OrderByDescending(Activity)
            };

            void TakeDocuments(List<string> into, IEnumerable<string> tempIds)
            {
                foreach (var t in tempIds)
                    if (TempDocuments.TryGetValue(t, out var d)) { TempDocuments.Remove(t); Documents[d].TempId = null; into.Add(d); }
            }

            // The app writes a place's location string as "street, zip city"; its name and position are kept as given.
            JsonObject AddressOf(JsonObject location)
            {
                var parts = (Str(location, "locationString") ?? "").Split(", ", 2);
                var zipCity = (parts.Length > 1 ? parts[1] : "").Split(' ', 2);
                return new JsonObject
                {
                    ["name"] = Str(location, "locationName"), ["street"] = parts[0], ["zip"] = zipCity[0],
                    ["city"] = zipCity.Length > 1 ? zipCity[1] : null, ["gpsLocation"] = location["gpsLocation"]?.DeepClone()
                };
            }

            // Copies the post's own fields from the request; on change only those given (all, with useEmptyFields).
            void Apply(Post post, JsonObject b, bool change)
            {
                var empty = b["useEmptyFields"] is JsonValue v && v.TryGetValue<bool>(out var e) && e;
                foreach (var kv in b)
                {
                    if (Meta.Contains(kv.Key)) continue;
                    // A place given by its location definition is kept as the address the client reads.
                    var key = kv.Key == "customLocationDefinition" ? "customAddress" : kv.Key;
                    if (kv.Value == null) { if (change && empty) post.Fields.Remove(key); continue; }
                    post.Fields[key] = key == "customAddress" ? AddressOf((JsonObject)kv.Value) : kv.Value.DeepClone();
                }
                if (b["removeCustomAddress"] is JsonValue r && r.TryGetValue<bool>(out var remove) && remove) post.Fields.Remove("customAddress");
                if (Str(b, "suggestionCategoryId") is string cat && SuggestionCategories.FirstOrDefault(c => c.Id == cat) is var sc && sc.Id != null)
                    post.Fields["suggestionCategory"] = new JsonObject { ["id"] = sc.Id, ["displayName"] = sc.DisplayName, ["shortName"] = sc.ShortName };
                ChangeFiles(b, post.ImageIds, post.DocumentIds);
            }

            // A new post's or comment's images and documents, uploaded before under temporary ids.
            void NewFiles(JsonObject b, List<string> imageIds, List<string> documentIds)
            {
                imageIds.AddRange(Strs(b, "temporaryMediaItemIds").Where(s.Media.ContainsKey));
                TakeDocuments(documentIds, Strs(b, "temporaryDocumentItemIds"));
            }

            void ChangeFiles(JsonObject b, List<string> imageIds, List<string> documentIds)
            {
                if (b["documentItemPlaceHolders"] is JsonArray docs)
                {
                    // The placeholders name the documents after the change: kept ones by id, new ones by temporary id.
                    var keep = docs.OfType<JsonObject>().Select(d => Str(d, "documentItemId")).Where(x => x != null).ToHashSet();
                    documentIds.RemoveAll(d => !keep.Contains(d));
                    TakeDocuments(documentIds, docs.OfType<JsonObject>().Select(d => Str(d, "temporaryDocumentItemId")).Where(x => x != null));
                }
                if (b["mediaItemPlaceHolders"] is JsonArray media)
                {
                    var kept = media.OfType<JsonObject>().Select(m => Str(m, "mediaItemId")).Where(x => x != null).ToHashSet();
                    imageIds.RemoveAll(i => !(s.Media.TryGetValue(i, out var m) && kept.Contains(m.MediaId)));
                    imageIds.AddRange(media.OfType<JsonObject>().Select(m => Str(m, "temporaryMediaItemId")).Where(x => x != null));
                }
            }

            void Create(string path, string type, bool inGroup = false) => app.MapPost("/grapevine/event/" + path, async (HttpContext ctx) =>
            {
                var b = await Body(ctx);
                return As(ctx, p =>
                {
                    var text = Str(b, "text");
                    if (string.IsNullOrWhiteSpace(text)) return Bad(ctx, "PostInvalidException", "A post needs a text");
                    var area = inGroup ? p.Person.HomeAreaId : (s.SelectedFor(ctx).FirstOrDefault(a => a == p.Person.HomeAreaId) ?? p.Person.HomeAreaId);
                    var now = State.Now();
                    var post = new Post
                    {
                        Id = Guid.NewGuid().ToString(), Type = type, CreatorId = p.Person.Id, GeoAreaId = area,
                        GroupId = inGroup ? Str(b, "groupId") : null, Created = now, LastModified = now
                    };
                    Apply(post, b, false);
                    NewFiles(b, post.ImageIds, post.DocumentIds);
                    Posts[post.Id] = post;
                    s.Credit(p, "POST_CREATED");
                    return Results.Json(new JsonObject { ["postId"] = post.Id, ["post"] = ToClient(ctx, post, p.Person.Id) });
                });
            });

            void Change(string path, string idName) => app.MapPost("/grapevine/event/" + path, async (HttpContext ctx) =>
            {
                var b = await Body(ctx);
                return As(ctx, p =>
                {
                    var id = Str(b, idName);
                    if (id == null || !Posts.TryGetValue(id, out var post) || post.Deleted) return NoPost(ctx, id);
                    if (post.CreatorId != p.Person.Id) return Results.Json(State.Error(ctx, 403, "NotAuthorizedException", "Not the creator of " + id), statusCode: 403);
                    Apply(post, b, true);
                    post.LastModified = State.Now();
                    return Results.Json(new JsonObject { ["postId"] = post.Id, ["post"] = ToClient(ctx, post, p.Person.Id) });
                });
            });

            foreach (var (name, type) in new[] { ("gossip", "GOSSIP"), ("offer", "OFFER"), ("seeking", "SEEKING"), ("happening", "HAPPENING"), ("suggestion", "SUGGESTION"), ("specialPost", "SPECIAL_POST") })
            {
                Create(name + "CreateRequest", type);
                Change(name + "ChangeRequest", name == "gossip" ? "gossipId" : "postId");
            }
            Create("gossipCreateInGroupRequest", "GOSSIP", true);

            IResult Delete(HttpContext ctx, JsonObject b) => As(ctx, p =>
            {
                var id = Str(b, "postId") ?? Str(b, "newsItemId");
                if (id == null || !Posts.TryGetValue(id, out var post) || post.Deleted) return NoPost(ctx, id);
                if (post.CreatorId != null && post.CreatorId != p.Person.Id)
                    return Results.Json(State.Error(ctx, 403, "NotAuthorizedException", "Not the creator of " + id), statusCode: 403);
                post.Deleted = true;
                return Results.Json(new { postId = id });
            });
            app.MapPost("/grapevine/event/postDeleteRequest", async (HttpContext ctx) => Delete(ctx, await Body(ctx)));
            app.MapPost("/grapevine/event/newsItemDeleteRequest", async (HttpContext ctx) => Delete(ctx, await Body(ctx)));

            // A news source publishes a news item in a geo area (see the header).
            app.MapPost("/grapevine/newsItem", async (HttpContext ctx) =>
            {
                var b = await Body(ctx);
                lock (s.Lock) lock (Lock)
                {
                    var area = Str(b, "geoAreaId");
                    if (area == null || !s.Areas.ContainsKey(area)) return Program.NotFound(ctx, "GeoAreaNotFoundException", "Unknown geo area " + area);
                    var now = State.Now();
                    var post = new Post { Id = Guid.NewGuid().ToString(), Type = "NEWS_ITEM", GeoAreaId = area, Created = now, LastModified = now };
                    Apply(post, b, false);
                    post.Fields.Remove("geoAreaId");
                    Posts[post.Id] = post;
                    return Results.Json(new { postId = post.Id });
                }
            });

            // ---- reading posts ----
            // A feed page of the posts in a place (the selected areas, or groups), by type and time window.
            IResult PlaceFeed(HttpContext ctx, PersonData p, Func<Post, bool> inPlace)
            {
                string type = ctx.Request.Query["postType"], sort = ctx.Request.Query["sortType"];
                long? from = Long(ctx, "startTime"), to = Long(ctx, "endTime");
                var posts = Visible(p).Where(x => inPlace(x) && (string.IsNullOrEmpty(type) || x.Type == type)
                    && (from == null || Activity(x) >= from) && (to == null || x.Created <= to));
                return Page(ctx, Sorted(posts, sort), p.Person.Id, Int(ctx, "page", 0), Int(ctx, "size", 15), type, "FEED");
            }
            app.MapGet("/grapevine/post/geoarea", (HttpContext ctx) => As(ctx, p =>
            {
                var areas = s.SelectedFor(ctx).ToHashSet();
                return PlaceFeed(ctx, p, x => x.GroupId == null && areas.Contains(x.GeoAreaId));
            }));
            GroupPosts = (ctx, groupIds) => As(ctx, p => PlaceFeed(ctx, p, x => x.GroupId != null && groupIds.Contains(x.GroupId)));
            IResult AppVariantFeed(HttpContext ctx, PersonData p, long? from, long? to)
            {
                string type = ctx.Request.Query["type"];
                var last = ctx.Request.Query["lastActivity"] == "true";
                var posts = Visible(p).Where(x => x.GroupId == null && (string.IsNullOrEmpty(type) || x.Type == type)
                    && (from == null || x.Created >= from) && (to == null || x.Created <= to));
                return Page(ctx, Sorted(posts, last ? "LAST_ACTIVITY" : "CREATED"), p.Person.Id, Int(ctx, "page", 0), Int(ctx, "count", 15), type, "FEED");
            }
            app.MapGet("/grapevine/post", (HttpContext ctx) => As(ctx, p => AppVariantFeed(ctx, p, null, null)));
            app.MapGet("/grapevine/post/timewindow", (HttpContext ctx) => As(ctx, p => AppVariantFeed(ctx, p, Long(ctx, "startTime"), Long(ctx, "endTime"))));
            app.MapGet("/grapevine/post/own", (HttpContext ctx) => As(ctx, p =>
            {
                string type = ctx.Request.Query["type"];
                var posts = Posts.Values.Where(x => !x.Deleted && x.CreatorId == p.Person.Id && (string.IsNullOrEmpty(type) || x.Type == type));
                return Page(ctx, Sorted(posts, "CREATED"), p.Person.Id, Int(ctx, "page", 0), Int(ctx, "count", 15), type, "OWN");
            }));
            app.MapGet("/grapevine/post/ownActivity", (HttpContext ctx) => As(ctx, p =>
            {
                var me = p.Person.Id;
                var posts = Visible(p).Where(x => x.CreatorId == me || x.LikedBy.Contains(me) || x.Participants.Contains(me)
                    || Comments.Values.Any(c => c.PostId == x.Id && c.CreatorId == me && !c.Deleted));
                return Page(ctx, Sorted(posts, "LAST_ACTIVITY"), me, Int(ctx, "page", 0), Int(ctx, "count", 15), null, "PARTICIPATED");
            }));
            app.MapGet("/grapevine/post/search", (HttpContext ctx) => As(ctx, p =>
            {
                string term = ctx.Request.Query["searchTerm"];
                if (string.IsNullOrWhiteSpace(term)) return Bad(ctx, "SearchTermInvalidException", "searchTerm is required");
                var areas = s.SelectedFor(ctx).ToHashSet();
                var posts = Visible(p).Where(x => (x.GroupId != null || areas.Contains(x.GeoAreaId))
                    && ((string)x.Fields["text"] ?? "").Contains(term, StringComparison.OrdinalIgnoreCase));
                return Page(ctx, Sorted(posts, "CREATED"), p.Person.Id, Int(ctx, "page", 0), Int(ctx, "size", 15), null, "SEARCH");
            }));
            app.MapGet("/grapevine/post/{postId}", (HttpContext ctx, string postId) => As(ctx, p =>
                Posts.TryGetValue(postId, out var post) && !post.Deleted ? Results.Json(ToClient(ctx, post, p.Person.Id)) : NoPost(ctx, postId)));

            // ---- comments ----
            app.MapPost("/grapevine/event/commentCreateRequest", async (HttpContext ctx) =>
            {
                var b = await Body(ctx);
                return As(ctx, p =>
                {
                    var postId = Str(b, "postId");
                    if (postId == null || !Posts.TryGetValue(postId, out var post) || post.Deleted) return NoPost(ctx, postId);
                    if (string.IsNullOrWhiteSpace(Str(b, "text"))) return Bad(ctx, "CommentInvalidException", "A comment needs a text");
                    var now = State.Now();
                    var c = new Comment { Id = Guid.NewGuid().ToString(), PostId = postId, CreatorId = p.Person.Id, ReplyToId = Str(b, "replyToCommentId"), Text = Str(b, "text"), Created = now, LastModified = now };
                    NewFiles(b, c.ImageIds, c.DocumentIds);
                    Comments[c.Id] = c;
                    post.LastComment = now;
                    s.Credit(p, "COMMENT_CREATED");
                    if (post.CreatorId != p.Person.Id && s.Persons.TryGetValue(post.CreatorId, out var author))
                        s.Push(author, p.Person.Id, "b2000000-0000-4000-8000-000000000002", "ClientCommentOnPostEvent", new { postId, commentId = c.Id }, $"{p.Person.FirstName} {p.Person.LastName} hat deinen Beitrag kommentiert: {c.Text}");
                    return Results.Json(new JsonObject { ["commentId"] = c.Id, ["comment"] = CommentToClient(ctx, c, p.Person.Id) });
                });
            });
            IResult OwnComment(HttpContext ctx, PersonData p, string id, Func<Comment, IResult> then)
            {
                if (id == null || !Comments.TryGetValue(id, out var c) || c.Deleted)
                    return Results.Json(State.Error(ctx, 404, "COMMENT_NOT_FOUND", "No such comment: " + id), statusCode: 404);
                if (c.CreatorId != p.Person.Id) return Results.Json(State.Error(ctx, 403, "NotAuthorizedException", "Not the creator of " + id), statusCode: 403);
                return then(c);
            }
            app.MapPost("/grapevine/event/commentChangeRequest", async (HttpContext ctx) =>
            {
                var b = await Body(ctx);
                return As(ctx, p => OwnComment(ctx, p, Str(b, "commentId"), c =>
                {
                    if (Str(b, "text") is string t) c.Text = t;
                    ChangeFiles(b, c.ImageIds, c.DocumentIds);
                    c.LastModified = State.Now();
                    return Results.Json(new JsonObject { ["commentId"] = c.Id, ["comment"] = CommentToClient(ctx, c, p.Person.Id) });
                }));
            });
            app.MapPost("/grapevine/event/commentDeleteRequest", async (HttpContext ctx) =>
            {
                var b = await Body(ctx);
                return As(ctx, p => OwnComment(ctx, p, Str(b, "commentId"), c => { c.Deleted = true; return Results.Json(new { commentId = c.Id }); }));
            });
            app.MapPost("/grapevine/event/commentDeleteAllForPostRequest", async (HttpContext ctx) =>
            {
                var b = await Body(ctx);
                return As(ctx, p =>
                {
                    var postId = Str(b, "postId");
                    foreach (var c in Comments.Values.Where(c => c.PostId == postId && c.CreatorId == p.Person.Id)) c.Deleted = true;
                    return Results.Json(new { postId });
                });
            });
            app.MapGet("/grapevine/comment", (HttpContext ctx) => As(ctx, p =>
            {
                string postId = ctx.Request.Query["postId"];
                if (postId == null || !Posts.TryGetValue(postId, out var post) || post.Deleted) return NoPost(ctx, postId);
                return Results.Json(Comments.Values.Where(c => c.PostId == postId && !p.Blocked.Contains(c.CreatorId))
                    .OrderBy(c => c.Created).Select(c => CommentToClient(ctx, c, p.Person.Id)).ToList());
            }));
            app.MapGet("/grapevine/comment/{commentId}", (HttpContext ctx, string commentId) => As(ctx, p =>
                Comments.TryGetValue(commentId, out var c) ? Results.Json(CommentToClient(ctx, c, p.Person.Id))
                    : Results.Json(State.Error(ctx, 404, "COMMENT_NOT_FOUND", "No such comment: " + commentId), statusCode: 404)));

            // ---- likes and flags ----
            void PostLike(string path, bool like) => app.MapPost("/grapevine/event/" + path, async (HttpContext ctx) =>
            {
                var b = await Body(ctx);
                return As(ctx, p =>
                {
                    var id = Str(b, "postId");
                    if (id == null || !Posts.TryGetValue(id, out var post) || post.Deleted) return NoPost(ctx, id);
                    if (like) post.LikedBy.Add(p.Person.Id); else post.LikedBy.Remove(p.Person.Id);
                    return Results.Json(new JsonObject { ["post"] = ToClient(ctx, post, p.Person.Id) });
                });
            });
            PostLike("likePostRequest", true);
            PostLike("unlikePostRequest", false);
            void CommentLike(string path, bool like) => app.MapPost("/grapevine/event/" + path, async (HttpContext ctx) =>
            {
                var b = await Body(ctx);
                return As(ctx, p =>
                {
                    var id = Str(b, "commentId");
                    if (id == null || !Comments.TryGetValue(id, out var c) || c.Deleted)
                        return Results.Json(State.Error(ctx, 404, "COMMENT_NOT_FOUND", "No such comment: " + id), statusCode: 404);
                    if (like) c.LikedBy.Add(p.Person.Id); else c.LikedBy.Remove(p.Person.Id);
                    return Results.Json(new JsonObject { ["comment"] = CommentToClient(ctx, c, p.Person.Id) });
                });
            });
            CommentLike("likeCommentRequest", true);
            CommentLike("unlikeCommentRequest", false);
            app.MapPost("/filter/event/postFlagRequest", async (HttpContext ctx) =>
            {
                var b = await Body(ctx);
                return As(ctx, p =>
                {
                    var id = Str(b, "postId");
                    if (id == null || !Posts.TryGetValue(id, out var post)) return NoPost(ctx, id);
                    post.FlaggedBy.Add(p.Person.Id);
                    return Results.Json(new { flagId = Guid.NewGuid().ToString(), postId = id });
                });
            });
            app.MapPost("/filter/event/commentFlagRequest", async (HttpContext ctx) =>
            {
                var b = await Body(ctx);
                return As(ctx, p =>
                {
                    var id = Str(b, "commentId");
                    if (id == null || !Comments.TryGetValue(id, out var c))
                        return Results.Json(State.Error(ctx, 404, "COMMENT_NOT_FOUND", "No such comment: " + id), statusCode: 404);
                    c.FlaggedBy.Add(p.Person.Id);
                    return Results.Json(new { flagId = Guid.NewGuid().ToString(), commentId = id });
                });
            });

            // ---- happening participation ----
            void Participation(string path, bool confirm) => app.MapPost("/grapevine/event/" + path, async (HttpContext ctx) =>
            {
                var b = await Body(ctx);
                return As(ctx, p =>
                {
                    var id = Str(b, "happeningId");
                    if (id == null || !Posts.TryGetValue(id, out var post) || post.Deleted || post.Type != "HAPPENING") return NoPost(ctx, id);
                    var me = p.Person.Id;
                    if (confirm && post.Participants.Add(me)) post.ParticipantOrder.Add(me);
                    if (!confirm && post.Participants.Remove(me)) post.ParticipantOrder.Remove(me);
                    return Results.Json(new JsonObject { ["updatedHappening"] = ToClient(ctx, post, me) });
                });
            });
            Participation("happeningParticipationConfirmRequest", true);
            Participation("happeningParticipationRevokeRequest", false);
            app.MapGet("/grapevine/happening/{happeningId}/participants", (HttpContext ctx, string happeningId) => As(ctx, p =>
            {
                if (!Posts.TryGetValue(happeningId, out var post) || post.Deleted || post.Type != "HAPPENING") return NoPost(ctx, happeningId);
                int page = Int(ctx, "page", 0), size = Math.Max(1, Int(ctx, "count", 20));
                var all = post.ParticipantOrder;
                var content = all.Skip(page * size).Take(size).Select(Person).ToList();
                var totalPages = (all.Count + size - 1) / size;
                return Results.Json(new
                {
                    id = happeningId + "-" + page, happeningId, content, number = page, size, numberOfElements = content.Count,
                    totalElements = all.Count, totalPages, first = page == 0, last = page >= totalPages - 1
                });
            }));

            // ---- suggestions ----
            app.MapGet("/grapevine/suggestion/category", () => Results.Json(SuggestionCategories
                .Select((c, i) => new { id = c.Id, displayName = c.DisplayName, shortName = c.ShortName, orderValue = i }).ToList()));
            app.MapPost("/grapevine/event/suggestionWithdrawRequest", async (HttpContext ctx) =>
            {
                var b = await Body(ctx);
                return As(ctx, p =>
                {
                    var id = Str(b, "suggestionId");
                    if (id == null || !Posts.TryGetValue(id, out var post) || post.Deleted || post.Type != "SUGGESTION") return NoPost(ctx, id);
                    if (post.CreatorId != p.Person.Id) return Results.Json(State.Error(ctx, 403, "NotAuthorizedException", "Not the creator of " + id), statusCode: 403);
                    post.Deleted = true;
                    post.SuggestionStatus = "DONE";
                    return Results.Json(new { suggestionId = id });
                });
            });

            // ---- post views ----
            app.MapPost("/grapevine/event/postsViewEvent", async (HttpContext ctx) =>
            {
                var b = await Body(ctx);
                return As(ctx, p =>
                {
                    foreach (var v in (b["postViews"] as JsonArray ?? new JsonArray()).OfType<JsonObject>())
                    {
                        var id = Str(v, "postId");
                        if (id == null) continue;
                        if (!Views.TryGetValue(id, out var list)) Views[id] = list = new List<(string, long, long)>();
                        list.Add((p.Person.Id, (long?)v["viewedOverviewDetailsTime"]?.GetValue<long>() ?? 0, (long?)v["viewedDetailTime"]?.GetValue<long>() ?? 0));
                    }
                    return Results.Json(new { });
                });
            });

            // ---- documents ----
            object Temp(HttpContext ctx, string tempId, Document d) => new { id = tempId, expirationTime = d.Expires, documentItem = Doc(ctx, d) };
            async Task<IResult> Upload(HttpContext ctx)
            {
                if (!ctx.Request.HasFormContentType) return Bad(ctx, "FileUploadException", "multipart form with part 'file' expected");
                var form = await ctx.Request.ReadFormAsync();
                var file = form.Files["file"];
                if (file == null) return Bad(ctx, "FileUploadException", "part 'file' missing");
                using var ms = new MemoryStream();
                await file.CopyToAsync(ms);
                return As(ctx, p =>
                {
                    var d = new Document
                    {
                        Id = Guid.NewGuid().ToString(), TempId = Guid.NewGuid().ToString(), Owner = p.Person.Id,
                        Title = form["title"].FirstOrDefault() ?? file.FileName, Description = form["description"].FirstOrDefault(),
                        FileName = file.FileName, ContentType = string.IsNullOrEmpty(file.ContentType) ? "application/pdf" : file.ContentType,
                        Bytes = ms.ToArray(), Expires = State.Now() + TempLifetime
                    };
                    Documents[d.Id] = d;
                    TempDocuments[d.TempId] = d.Id;
                    return Results.Json(Temp(ctx, d.TempId, d));
                });
            }
            app.MapPost("/document/temp", (Func<HttpContext, Task<IResult>>)Upload);
            app.MapPost("/grapevine/document/temp", (Func<HttpContext, Task<IResult>>)Upload);
            IResult OwnTemp(HttpContext ctx, PersonData p, string id, Func<Document, IResult> then) =>
                TempDocuments.TryGetValue(id, out var d) && Documents[d].Owner == p.Person.Id ? then(Documents[d])
                    : Program.NotFound(ctx, "TemporaryDocumentItemNotFoundException", "No temporary document item " + id);
            app.MapGet("/document/temp", (HttpContext ctx) => As(ctx, p => Results.Json(TempDocuments
                .Where(kv => Documents[kv.Value].Owner == p.Person.Id).Select(kv => Temp(ctx, kv.Key, Documents[kv.Value])).ToList())));
            app.MapGet("/document/temp/{id}", (HttpContext ctx, string id) => As(ctx, p => OwnTemp(ctx, p, id, d => Results.Json(Temp(ctx, id, d)))));
            app.MapDelete("/document/temp/{id}", (HttpContext ctx, string id) => As(ctx, p => OwnTemp(ctx, p, id, d =>
            {
                TempDocuments.Remove(id);
                Documents.Remove(d.Id);
                return Results.Json(new { });
            })));
            app.MapGet("/grapevine/document/{id}", (HttpContext ctx, string id) => As(ctx, p =>
                Documents.TryGetValue(id, out var d) && d.TempId == null ? Results.Json(Doc(ctx, d))
                    : Program.NotFound(ctx, "DocumentItemNotFoundException", "No document item " + id)));
            app.MapGet("/grapevine/document/{id}/file", (HttpContext ctx, string id) =>
            {
                lock (Lock)
                    return Documents.TryGetValue(id, out var d) ? Results.Bytes(d.Bytes, d.ContentType, d.FileName)
                        : Program.NotFound(ctx, "DocumentItemNotFoundException", "No document item " + id);
            });
        }
    }
}
