// Stand-in for Auth0.OidcClient (not served here): the sign-in client. PrepareLoginAsync builds
// the hosted login's start URL (/authorize, authorization code with PKCE S256, state and nonce);
// the login page answers by redirecting to RedirectUri with code and state; ProcessResponseAsync
// checks the state, exchanges the code with its code_verifier at /oauth/token over https, and
// returns IdentityModel.OidcClient's LoginResult with the tokens and the claims of the id_token.
// RefreshTokenAsync posts grant_type=refresh_token. The id_token's signature is not checked here:
// it comes straight from the token endpoint over https.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Security.Claims;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using IdentityModel.OidcClient;
using IdentityModel.OidcClient.Results;
using Newtonsoft.Json.Linq;

namespace Auth0.OidcClient
{
    public class Auth0ClientOptions
    {
        /// <summary>The sign-in service's host (and port), without scheme: https is used.</summary>
        public string Domain { get; set; }
        public string ClientId { get; set; }
        public string ClientSecret { get; set; }
        public string Scope { get; set; } = "openid profile email";

        /// <summary>Where the login page sends code and state; by default the Android app's
        /// callback, {package}://{domain}/android/{package}/callback.</summary>
        public string RedirectUri { get; set; }
    }

    public class Auth0Client
    {
        private readonly Auth0ClientOptions options;
        private readonly HttpClient http;

        public Auth0Client(Auth0ClientOptions options, HttpMessageHandler handler = null)
        {
            this.options = options ?? throw new ArgumentNullException(nameof(options));
            http = handler == null ? new HttpClient() : new HttpClient(handler, false);
        }

        private string BaseUrl => "https://" + options.Domain.TrimEnd('/');

        private string RedirectUri
        {
            get
            {
                if (!string.IsNullOrEmpty(options.RedirectUri)) return options.RedirectUri;
                var package = Android.App.Application.Context.PackageName;
                return $"{package}://{options.Domain}/android/{package}/callback";
            }
        }

        public Task<AuthorizeState> PrepareLoginAsync(object extraParameters = null, CancellationToken cancellationToken = default)
        {
            var state = Random(16);
            var nonce = Random(16);
            var verifier = Random(32);
            // The auth0Client value here is a fixed name with no version, whereas Auth0.OidcClient
            // fills it with its own SDK name and version.
            var query = new Dictionary<string, string>
            {
                ["response_type"] = "code",
                ["client_id"] = options.ClientId,
                ["redirect_uri"] = RedirectUri,
                ["scope"] = options.Scope,
                ["state"] = state,
                ["nonce"] = nonce,
                ["code_challenge"] = Base64Url(SHA256.HashData(Encoding.ASCII.GetBytes(verifier))),
                ["code_challenge_method"] = "S256",
                ["auth0Client"] = Base64Url(Encoding.UTF8.GetBytes("{\"name\":\"Auth0.OidcClient stand-in\"}")),
            };
            foreach (var p in Parameters(extraParameters)) query[p.Key] = p.Value;
            var startUrl = BaseUrl + "/authorize?" + string.Join("&", query.Where(p => p.Value != null)
                .Select(p => Uri.EscapeDataString(p.Key) + "=" + Uri.EscapeDataString(p.Value)));
            return Task.FromResult(new AuthorizeState
            {
                StartUrl = startUrl, State = state, Nonce = nonce, CodeVerifier = verifier, RedirectUri = RedirectUri
            });
        }

        public async Task<LoginResult> ProcessResponseAsync(string data, AuthorizeState state, object extraParameters = null, CancellationToken cancellationToken = default)
        {
            var answer = Query(data);
            if (answer.TryGetValue("error", out var error))
                return new LoginResult(error + (answer.TryGetValue("error_description", out var d) ? ": " + d : ""));
            if (!answer.TryGetValue("state", out var returnedState) || returnedState != state.State)
                return new LoginResult("Invalid state.");
            if (!answer.TryGetValue("code", out var code))
                return new LoginResult("Missing authorization code.");

            var form = new Dictionary<string, string>
            {
                ["grant_type"] = "authorization_code",
                ["code"] = code,
                ["code_verifier"] = state.CodeVerifier,
                ["redirect_uri"] = state.RedirectUri,
                ["client_id"] = options.ClientId,
            };
            if (options.ClientSecret != null) form["client_secret"] = options.ClientSecret;
            foreach (var p in Parameters(extraParameters)) form[p.Key] = p.Value;
            var (tokens, tokenError) = await PostTokenAsync(form, cancellationToken).ConfigureAwait(false);
            if (tokenError != null) return new LoginResult(tokenError);

            var idToken = (string)tokens["id_token"];
            var claims = JwtClaims(idToken);
            // Only a nonce that is present and different fails here. An id_token with no nonce
            // claim passes, and iss, aud and exp are not looked at. Auth0.OidcClient's id token
            // validation rejects a missing or wrong nonce, a wrong issuer or audience, and an
            // expired token.
            if (state.Nonce != null && claims.FirstOrDefault(c => c.Type == "nonce")?.Value is string n && n != state.Nonce)
                return new LoginResult("Invalid nonce.");
            return new StandInLoginResult
            {
                Principal = new ClaimsPrincipal(new ClaimsIdentity(claims, "Auth0", "name", "role")),
                Access = (string)tokens["access_token"],
                Identity = idToken,
                Refresh = (string)tokens["refresh_token"],
                Expiration = DateTime.Now.AddSeconds((int?)tokens["expires_in"] ?? 0),
            };
        }

        public async Task<RefreshTokenResult> RefreshTokenAsync(string refreshToken, object extraParameters = null, CancellationToken cancellationToken = default)
        {
            var form = new Dictionary<string, string>
            {
                ["grant_type"] = "refresh_token",
                ["refresh_token"] = refreshToken,
                ["client_id"] = options.ClientId,
            };
            if (options.ClientSecret != null) form["client_secret"] = options.ClientSecret;
            foreach (var p in Parameters(extraParameters)) form[p.Key] = p.Value;
            var (tokens, error) = await PostTokenAsync(form, cancellationToken).ConfigureAwait(false);
            if (error != null) return new StandInRefreshTokenResult { ErrorText = error };
            var expiresIn = (int?)tokens["expires_in"] ?? 0;
            return new StandInRefreshTokenResult
            {
                Identity = (string)tokens["id_token"],
                Access = (string)tokens["access_token"],
                // Without a new refresh token the old one stays valid.
                Refresh = (string)tokens["refresh_token"] ?? refreshToken,
                Expires = expiresIn,
                Expiration = DateTime.Now.AddSeconds(expiresIn),
            };
        }

        private async Task<(JObject tokens, string error)> PostTokenAsync(Dictionary<string, string> form, CancellationToken cancellationToken)
        {
            using (var response = await http.PostAsync(BaseUrl + "/oauth/token",
                       new FormUrlEncodedContent(form.Where(p => p.Value != null)), cancellationToken).ConfigureAwait(false))
            {
                var body = await response.Content.ReadAsStringAsync().ConfigureAwait(false);
                JObject json;
                try { json = JObject.Parse(body); }
                catch (Exception) { return (null, $"{(int)response.StatusCode}: {body}"); }
                if (!response.IsSuccessStatusCode)
                    return (null, ((string)json["error"] ?? ((int)response.StatusCode).ToString())
                                  + ((string)json["error_description"] is string d ? ": " + d : ""));
                return (json, null);
            }
        }

        /// <summary>The claims of a JWT's payload; an array claim gives one claim per item.</summary>
        private static List<Claim> JwtClaims(string jwt)
        {
            var parts = jwt?.Split('.');
            if (parts == null || parts.Length < 2) return new List<Claim>();
            var payload = parts[1].Replace('-', '+').Replace('_', '/');
            payload = payload.PadRight(payload.Length + (4 - payload.Length % 4) % 4, '=');
            var json = JObject.Parse(Encoding.UTF8.GetString(Convert.FromBase64String(payload)));
            return json.Properties().SelectMany(p => p.Value is JArray a
                    ? a.Select(v => new Claim(p.Name, v.ToString()))
                    : new[] { new Claim(p.Name, p.Value.Type == JTokenType.Boolean ? p.Value.ToString().ToLowerInvariant() : p.Value.ToString()) })
                .ToList();
        }

        private static Dictionary<string, string> Query(string url)
        {
            var q = url ?? "";
            var start = q.IndexOfAny(new[] { '?', '#' });
            if (start >= 0) q = q.Substring(start + 1);
            return q.Split(new[] { '&', '#' }, StringSplitOptions.RemoveEmptyEntries)
                .Select(p => p.Split(new[] { '=' }, 2))
                .GroupBy(p => Uri.UnescapeDataString(p[0]))
                .ToDictionary(g => g.Key, g => Uri.UnescapeDataString(g.First().Length > 1 ? g.First()[1].Replace('+', ' ') : ""));
        }

        private static IEnumerable<KeyValuePair<string, string>> Parameters(object extra)
        {
            if (extra is IEnumerable<KeyValuePair<string, string>> pairs) return pairs;
            if (extra == null) return Enumerable.Empty<KeyValuePair<string, string>>();
            return extra.GetType().GetProperties().Select(p => new KeyValuePair<string, string>(p.Name, p.GetValue(extra)?.ToString()));
        }

        private static string Random(int bytes) => Base64Url(RandomNumberGenerator.GetBytes(bytes));

        private static string Base64Url(byte[] data) => Convert.ToBase64String(data).TrimEnd('=').Replace('+', '-').Replace('/', '_');

        private class StandInLoginResult : LoginResult
        {
            public ClaimsPrincipal Principal;
            public string Access, Identity, Refresh;
            public DateTime Expiration;
            public override ClaimsPrincipal User => Principal;
            public override string AccessToken => Access;
            public override string IdentityToken => Identity;
            public override string RefreshToken => Refresh;
            public override DateTime AccessTokenExpiration => Expiration;
        }

        private class StandInRefreshTokenResult : RefreshTokenResult
        {
            public string ErrorText, Identity, Access, Refresh;
            public int Expires;
            public DateTime Expiration;
            public override string Error => ErrorText;
            public override string IdentityToken => Identity;
            public override string AccessToken => Access;
            public override string RefreshToken => Refresh;
            public override int ExpiresIn => Expires;
            public override DateTime AccessTokenExpiration => Expiration;
        }
    }

    /// <summary>
    /// As in Auth0.OidcClient.Android: the app's callback activity hands the URL it was opened
    /// with to Send, and whoever waits for the login's answer receives it.
    /// </summary>
    public class ActivityMediator
    {
        public static ActivityMediator Instance { get; } = new ActivityMediator();

        public event Action<string> ActivityMessageReceived;

        public void Send(string response) => ActivityMessageReceived?.Invoke(response);

        public void Cancel() => Send("UserCancel");
    }
}
