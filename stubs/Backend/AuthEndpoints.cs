// Stand-in for the sign-in service (Auth0) that AuthManager (003) and PlatformAuthManager (009) call:
// /dbconnections/signup, /dbconnections/change_password, /oauth/token (password, password-realm,
// refresh_token, authorization_code with PKCE), the hosted login /authorize (an HTML form), plus
// /.well-known/openid-configuration, /.well-known/jwks.json, /userinfo, /v2/logout and
// /oauth/revokeAllRefreshTokens.
// Accounts live in memory (PBKDF2-SHA256 salted hashes). Access and id tokens are JWTs signed RS256
// with a key made per process (published as JWKS); sub is "auth0|<account id>". Each access token
// issued goes into State.IssuedTokens, so the REST API sees the account's person in every session.
using System;
using System.Buffers.Text;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Security.Cryptography;
using System.Text;
using System.Text.Json;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.WebUtilities;

namespace Backend
{
    public class Account
    {
        public string Id, Email, Salt, Hash, GivenName, FamilyName;
        public bool EmailVerified;
    }

    public static class AuthEndpoints
    {
        private class Grant
        {
            public Account A;
            public string ClientId, Scope, Audience, Nonce, RedirectUri, Challenge, Method;
            public long Expires;
        }

        /// <summary>
        /// The key lives only as long as the process, so tokens signed before a restart no longer
        /// verify against /.well-known/jwks.json. Auth0 keeps a tenant's signing key until it is
        /// rotated.
        /// </summary>
        private static readonly RSA Key = RSA.Create(2048);
        private static readonly string Kid = Random(8);
        private const string PasswordRealm = "http://auth0.com/oauth/grant-type/password-realm";

        public static void Map(WebApplication app, State s, int lifetime)
        {
            var accounts = new Dictionary<string, Account>(StringComparer.OrdinalIgnoreCase); // by email
            var codes = new Dictionary<string, Grant>();
            var refreshTokens = new Dictionary<string, Grant>();
            var passwordChanges = new List<Dictionary<string, object>>();

            (Account, string Code, string Description) SignUp(string email, string password, string given, string family)
            {
                if (string.IsNullOrWhiteSpace(email) || !email.Contains('@') || accounts.ContainsKey(email.Trim()))
                    return (null, "invalid_signup", "Invalid sign up");
                // Any non-empty password is accepted here. Auth0 checks the password against the
                // connection's password policy and answers PasswordStrengthError for one that is
                // too weak.
                if (string.IsNullOrEmpty(password)) return (null, "invalid_password", "Password is too weak");
                var salt = RandomNumberGenerator.GetBytes(16);
                var a = new Account
                {
                    Id = Convert.ToHexString(RandomNumberGenerator.GetBytes(12)).ToLowerInvariant(), Email = email.Trim(),
                    Salt = Convert.ToBase64String(salt), Hash = Hash(password, salt), GivenName = given, FamilyName = family
                };
                accounts[a.Email] = a;
                return (a, null, null);
            }

            Account Check(string email, string password) =>
                email != null && password != null && accounts.TryGetValue(email.Trim(), out var a) &&
                CryptographicOperations.FixedTimeEquals(Encoding.ASCII.GetBytes(Hash(password, Convert.FromBase64String(a.Salt))),
                    Encoding.ASCII.GetBytes(a.Hash)) ? a : null;

            Dictionary<string, object> Claims(Account a)
            {
                var c = new Dictionary<string, object>
                {
                    ["sub"] = "auth0|" + a.Id, ["email"] = a.Email, ["email_verified"] = a.EmailVerified,
                    ["name"] = a.Email, ["nickname"] = a.Email.Split('@')[0]
                };
                if (a.GivenName != null) c["given_name"] = a.GivenName;
                if (a.FamilyName != null) c["family_name"] = a.FamilyName;
                return c;
            }

            // The account that the caller's access token names while it is valid, or null (call under Lock).
            string AccountOf(HttpContext ctx) =>
                State.Token(ctx) is string token && s.IssuedTokens.TryGetValue(token, out var t) && t.Expires > State.Now() ? t.Account : null;

            IResult Tokens(HttpContext ctx, Grant g, bool withRefresh)
            {
                long now = DateTimeOffset.UtcNow.ToUnixTimeSeconds(), exp = now + lifetime;
                var iss = Issuer(ctx);
                // Access tokens are always signed JWTs here. Auth0 gives an opaque access token
                // when no audience is asked for.
                var access = Jwt(new Dictionary<string, object>
                {
                    ["iss"] = iss, ["sub"] = "auth0|" + g.A.Id,
                    ["aud"] = new[] { string.IsNullOrEmpty(g.Audience) ? iss + "userinfo" : g.Audience, iss + "userinfo" },
                    ["iat"] = now, ["exp"] = exp, ["azp"] = g.ClientId ?? "", ["scope"] = g.Scope, ["jti"] = Random(12)
                });
                s.IssuedTokens[access] = (g.A.Id, exp * 1000);
                var id = Claims(g.A);
                // The id token expires together with the access token here. In Auth0 the two
                // lifetimes are set separately.
                id["iss"] = iss; id["aud"] = g.ClientId ?? ""; id["iat"] = now; id["exp"] = exp;
                if (g.Nonce != null) id["nonce"] = g.Nonce;
                var body = new Dictionary<string, object>
                {
                    ["access_token"] = access, ["id_token"] = Jwt(id), ["scope"] = g.Scope,
                    ["expires_in"] = lifetime, ["token_type"] = "Bearer"
                };
                if (withRefresh)
                {
                    var rt = Random(32);
                    refreshTokens[rt] = new Grant { A = g.A, ClientId = g.ClientId, Scope = g.Scope, Audience = g.Audience };
                    body["refresh_token"] = rt;
                }
                return Results.Json(body);
            }

            app.MapPost("/dbconnections/signup", async (HttpContext ctx) =>
            {
                var p = await Params(ctx.Request);
                lock (s.Lock)
                {
                    // The connection parameter is never read and no client_id is needed here.
                    // Auth0's signup requires both.
                    var (a, code, description) = SignUp(p.GetValueOrDefault("email"), p.GetValueOrDefault("password"),
                        p.GetValueOrDefault("given_name"), p.GetValueOrDefault("family_name"));
                    if (a == null)
                        return Results.Json(new Dictionary<string, object>
                        {
                            ["name"] = code == "invalid_password" ? "PasswordStrengthError" : "BadRequestError",
                            ["code"] = code, ["description"] = description, ["statusCode"] = 400
                        }, statusCode: 400);
                    var answer = new Dictionary<string, object> { ["_id"] = a.Id, ["email_verified"] = false, ["email"] = a.Email };
                    if (a.GivenName != null) answer["given_name"] = a.GivenName;
                    if (a.FamilyName != null) answer["family_name"] = a.FamilyName;
                    return Results.Json(answer);
                }
            });

            app.MapPost("/dbconnections/change_password", async (HttpContext ctx) =>
            {
                var p = await Params(ctx.Request);
                if (string.IsNullOrWhiteSpace(p.GetValueOrDefault("email")))
                    return Results.Json(new { error = "email is required" }, statusCode: 400);
                lock (s.Lock)
                    passwordChanges.Add(new Dictionary<string, object>
                    {
                        ["email"] = p["email"], ["client_id"] = p.GetValueOrDefault("client_id"),
                        ["connection"] = p.GetValueOrDefault("connection"), ["known"] = accounts.ContainsKey(p["email"].Trim()),
                        ["timestamp"] = State.Now()
                    });
                return Results.Text("We've just sent you an email to reset your password.");
            });
            // The stand-in's own: the change_password requests recorded so far (no mail is sent).
            app.MapGet("/dbconnections/change_password", () => { lock (s.Lock) return Results.Json(passwordChanges.ToList()); });

            app.MapPost("/oauth/token", async (HttpContext ctx) =>
            {
                var p = await Params(ctx.Request);
                string Get(string k) => string.IsNullOrEmpty(p.GetValueOrDefault(k)) ? null : p[k];
                IResult Err(int status, string error, string description) => Results.Json(
                    new Dictionary<string, string> { ["error"] = error, ["error_description"] = description }, statusCode: status);
                lock (s.Lock)
                {
                    switch (Get("grant_type"))
                    {
                        case "password":
                        // The realm parameter of password-realm is ignored, so every account here
                        // can sign in. Auth0 checks the credentials only against the connection
                        // that realm names.
                        case PasswordRealm:
                        {
                            if (Get("username") == null || Get("password") == null)
                                return Err(400, "invalid_request", "Missing required parameter: " + (Get("username") == null ? "username" : "password"));
                            var a = Check(Get("username"), Get("password"));
                            if (a == null) return Err(403, "invalid_grant", "Wrong email or password.");
                            var scope = Get("scope") ?? "openid profile email";
                            return Tokens(ctx, new Grant { A = a, ClientId = Get("client_id"), Scope = scope, Audience = Get("audience") },
                                scope.Split(' ').Contains("offline_access"));
                        }
                        case "refresh_token":
                        {
                            // A request with no client_id passes this check. Auth0 requires
                            // client_id on a refresh_token grant.
                            if (!refreshTokens.TryGetValue(Get("refresh_token") ?? "", out var g) ||
                                (Get("client_id") != null && g.ClientId != null && Get("client_id") != g.ClientId))
                                return Err(403, "invalid_grant", "Unknown or invalid refresh token.");
                            return Tokens(ctx, g, false);
                        }
                        case "authorization_code":
                        {
                            if (!codes.Remove(Get("code") ?? "", out var g) || g.Expires < State.Now())
                                return Err(403, "invalid_grant", "Invalid authorization code");
                            if (Get("redirect_uri") != null && Get("redirect_uri") != g.RedirectUri)
                                return Err(403, "invalid_grant", "Redirect URI mismatch");
                            var v = Get("code_verifier");
                            if (g.Challenge != null && (v == null || (g.Method == "plain" ? v : Base64Url.EncodeToString(
                                    SHA256.HashData(Encoding.ASCII.GetBytes(v)))) != g.Challenge))
                                return Err(403, "invalid_grant", "Failed to verify code verifier");
                            return Tokens(ctx, g, g.Scope.Split(' ').Contains("offline_access"));
                        }
                        default:
                            return Err(403, "unsupported_grant_type", "Unsupported grant type: " + Get("grant_type"));
                    }
                }
            });

            // Hosted login: a minimal HTML form; on success it redirects to redirect_uri with code and state.
            app.MapGet("/authorize", (HttpContext ctx) =>
            {
                var q = ctx.Request.Query.ToDictionary(kv => kv.Key, kv => kv.Value.ToString());
                // Neither redirect_uri nor client_id is checked against a registered application
                // here. Auth0 refuses a callback URL that is not in the application's allowed
                // list.
                if (q.GetValueOrDefault("response_type") != "code" || string.IsNullOrEmpty(q.GetValueOrDefault("redirect_uri")))
                    return Results.Text("response_type=code and redirect_uri are required", statusCode: 400);
                return LoginPage(q, null, 200);
            });
            app.MapPost("/authorize", async (HttpContext ctx) =>
            {
                var f = (await ctx.Request.ReadFormAsync()).ToDictionary(kv => kv.Key, kv => kv.Value.ToString());
                var redirect = f.GetValueOrDefault("redirect_uri");
                if (f.GetValueOrDefault("response_type") != "code" || string.IsNullOrEmpty(redirect))
                    return Results.Text("response_type=code and redirect_uri are required", statusCode: 400);
                lock (s.Lock)
                {
                    if (f.GetValueOrDefault("action") == "signup")
                    {
                        var (_, code, description) = SignUp(f.GetValueOrDefault("email"), f.GetValueOrDefault("password"), null, null);
                        if (code != null) return LoginPage(f, code == "invalid_signup" ? "This email cannot sign up (it may already have an account)." : description, 400);
                    }
                    var a = Check(f.GetValueOrDefault("email"), f.GetValueOrDefault("password"));
                    if (a == null) return LoginPage(f, "Wrong email or password.", 403);
                    var c = Random(24);
                    codes[c] = new Grant
                    {
                        A = a, ClientId = f.GetValueOrDefault("client_id"), Scope = f.GetValueOrDefault("scope") ?? "openid",
                        Audience = f.GetValueOrDefault("audience"), Nonce = f.GetValueOrDefault("nonce"), RedirectUri = redirect,
                        Challenge = f.GetValueOrDefault("code_challenge"), Method = f.GetValueOrDefault("code_challenge_method") ?? "plain",
                        Expires = State.Now() + 600_000
                    };
                    var back = new Dictionary<string, string> { ["code"] = c };
                    if (f.TryGetValue("state", out var st)) back["state"] = st;
                    return Results.Redirect(QueryHelpers.AddQueryString(redirect, back));
                }
            });

            app.MapGet("/.well-known/openid-configuration", (HttpContext ctx) =>
            {
                var iss = Issuer(ctx);
                return Results.Json(new Dictionary<string, object>
                {
                    ["issuer"] = iss, ["authorization_endpoint"] = iss + "authorize", ["token_endpoint"] = iss + "oauth/token",
                    ["userinfo_endpoint"] = iss + "userinfo", ["jwks_uri"] = iss + ".well-known/jwks.json",
                    ["end_session_endpoint"] = iss + "v2/logout", ["response_types_supported"] = new[] { "code" },
                    ["subject_types_supported"] = new[] { "public" }, ["id_token_signing_alg_values_supported"] = new[] { "RS256" },
                    ["scopes_supported"] = new[] { "openid", "profile", "email", "offline_access" },
                    ["code_challenge_methods_supported"] = new[] { "S256", "plain" },
                    ["token_endpoint_auth_methods_supported"] = new[] { "client_secret_post", "none" },
                    ["grant_types_supported"] = new[] { "authorization_code", "refresh_token", "password", PasswordRealm }
                });
            });
            app.MapGet("/.well-known/jwks.json", () =>
            {
                var k = Key.ExportParameters(false);
                return Results.Json(new { keys = new[] { new { kty = "RSA", use = "sig", alg = "RS256", kid = Kid,
                    n = Base64Url.EncodeToString(k.Modulus), e = Base64Url.EncodeToString(k.Exponent) } } });
            });
            app.MapGet("/userinfo", (HttpContext ctx) =>
            {
                lock (s.Lock)
                {
                    var account = AccountOf(ctx);
                    if (account == null) return Results.Text("Unauthorized", statusCode: 401);
                    // Every claim of the account comes back, whatever scope the token was issued
                    // with. Auth0 returns only the claims that the granted scopes allow.
                    return Results.Json(Claims(accounts.Values.First(a => a.Id == account)));
                }
            });
            // Signs the account out on every device: the refresh tokens issued to it stop working.
            app.MapPost("/oauth/revokeAllRefreshTokens", (HttpContext ctx) =>
            {
                lock (s.Lock)
                {
                    var account = AccountOf(ctx);
                    if (account == null) return Results.Text("Unauthorized", statusCode: 401);
                    foreach (var rt in refreshTokens.Where(r => r.Value.A.Id == account).Select(r => r.Key).ToList())
                        refreshTokens.Remove(rt);
                    return Results.Json(new { });
                }
            });
            // Any returnTo is followed here. Auth0 redirects only to URLs in the allowed logout
            // list.
            app.MapGet("/v2/logout", (HttpContext ctx) =>
                ctx.Request.Query["returnTo"].ToString() is var to && to.Length > 0 ? Results.Redirect(to) : Results.Text("OK"));
        }

        private static string Issuer(HttpContext ctx) => ctx.Request.Scheme + "://" + ctx.Request.Host + "/";

        private static string Random(int bytes) => Base64Url.EncodeToString(RandomNumberGenerator.GetBytes(bytes));

        private static string Hash(string password, byte[] salt) =>
            Convert.ToBase64String(Rfc2898DeriveBytes.Pbkdf2(password, salt, 10000, HashAlgorithmName.SHA256, 32));

        private static string Jwt(Dictionary<string, object> payload)
        {
            var head = Base64Url.EncodeToString(JsonSerializer.SerializeToUtf8Bytes(new { alg = "RS256", typ = "JWT", kid = Kid }));
            var body = Base64Url.EncodeToString(JsonSerializer.SerializeToUtf8Bytes(payload));
            var sig = Key.SignData(Encoding.ASCII.GetBytes(head + "." + body), HashAlgorithmName.SHA256, RSASignaturePadding.Pkcs1);
            return head + "." + body + "." + Base64Url.EncodeToString(sig);
        }

        /// <summary>The request's parameters, sent as a form (OIDC clients) or as a JSON object (AuthManager).</summary>
        private static async Task<Dictionary<string, string>> Params(HttpRequest r)
        {
            var d = new Dictionary<string, string>();
            if (r.HasFormContentType)
                foreach (var kv in await r.ReadFormAsync()) d[kv.Key] = kv.Value.ToString();
            else
                try
                {
                    using var doc = await JsonDocument.ParseAsync(r.Body);
                    if (doc.RootElement.ValueKind == JsonValueKind.Object)
                        foreach (var p in doc.RootElement.EnumerateObject())
                            d[p.Name] = p.Value.ValueKind == JsonValueKind.String ? p.Value.GetString() : p.Value.GetRawText();
                }
                catch (JsonException) { }
            return d;
        }

        private static IResult LoginPage(Dictionary<string, string> q, string message, int status)
        {
            string E(string v) => WebUtility.HtmlEncode(v ?? "");
            var signUp = q.GetValueOrDefault("initialScreen") == "signUp";
            var sb = new StringBuilder("<!DOCTYPE html><html><head><meta charset=\"utf-8\"><title>Sign in</title></head><body>");
            sb.Append("<h1>").Append(signUp ? "Sign up" : "Log in").Append("</h1>");
            if (message != null) sb.Append("<p class=\"error\">").Append(E(message)).Append("</p>");
            sb.Append("<form method=\"post\" action=\"/authorize\">");
            foreach (var kv in q.Where(kv => kv.Key != "email" && kv.Key != "password" && kv.Key != "action"))
                sb.Append("<input type=\"hidden\" name=\"").Append(E(kv.Key)).Append("\" value=\"").Append(E(kv.Value)).Append("\">");
            sb.Append("<label>Email <input name=\"email\" type=\"email\" value=\"").Append(E(q.GetValueOrDefault("email"))).Append("\"></label>");
            sb.Append("<label>Password <input name=\"password\" type=\"password\"></label>");
            var buttons = new[] { "<button name=\"action\" value=\"login\">Log in</button>", "<button name=\"action\" value=\"signup\">Sign up</button>" };
            sb.Append(string.Concat(signUp ? buttons.Reverse() : buttons)).Append("</form></body></html>");
            return Results.Content(sb.ToString(), "text/html; charset=utf-8", statusCode: status);
        }
    }
}
