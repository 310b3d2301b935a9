/*
 * Keeps the signed-in user's tokens and talks to the auth server for login, sign-up, password
 * reset and token refresh. Token state lives in PlatformComponentsSettings behind static
 * properties, so every caller sees the same values. ExecuteTokenRefreshWithRetries calls
 * ExecuteTokenRefresh in a loop. ExecuteTokenRefresh, under the static taskLock, reuses or creates
 * the single static refreshTask: either the platform refresh through IPlatformAuthManager or a
 * direct REST call. It then blocks for up to a fixed timeout. Failed refreshes go to
 * HandleRefreshFailed, which raises TokenRefreshFailed or, with no subscriber, logs out and asks
 * for a new login. The standard refresh path calls platformAuthManager, so the public constructor
 * must have run first; the lazily created Instance leaves that field null.
 */
using System.Net;
using System.Linq;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;
using RENLAVO.PlatformComponents.Extensions;
using de.bravavex.vellania.dd.BaseComponents;
using System;
using System.Collections.Generic;
using RENLAVO.PlatformComponents.Settings;
using Newtonsoft.Json;
using Plugin.Connectivity;

using RestSharp;

using IdentityModel.OidcClient;
using IdentityModel.OidcClient.Results;
using IdentityModel;

using System.IdentityModel.Tokens.Jwt;
using System.Security.Claims;

namespace RENLAVO.PlatformComponents.Authentication
{
    public class AuthManager
    {
        /// <summary>
        /// Set either by the public constructor or lazily by Instance; the most recently
        /// constructed manager becomes the shared one.
        /// </summary>
        private static AuthManager instance;
        private readonly IPlatformAuthManager platformAuthManager;
        /// <summary>
        /// One refresh task shared by all callers and replaced only inside the lock in
        /// ExecuteTokenRefresh, so concurrent refresh requests wait on the same task instead of
        /// each sending a request.
        /// </summary>
        private static Task<ResponseStatus> refreshTask = null;
        private static readonly object taskLock = new object();
        public static TimeSpan MaxRefreshValidityTimeSpan = TimeSpan.FromMinutes(5);
        /// <summary>
        /// Default attempt count for ExecuteTokenRefreshWithRetries when the caller passes no
        /// explicit limit.
        /// </summary>
        public static int MaxRefreshRetries = 3;
        /// <summary>
        /// When set, every attempt uses the path given here (true for the custom REST refresh).
        /// When null, RefreshContext alternates paths by retry number.
        /// </summary>
        public static bool? OverrideUseCustomRefresh = null;

        public static bool AppInBackground;
        public enum LoginProviderType
        {
            AUTH0,
            GOOGLE,
            FACEBOOK,
            UNKNOWN
        }

        /// <summary>
        /// State of one logical refresh request, carried across attempts.
        /// ExecuteTokenRefreshWithRetries advances RetryCounter, and UseCustomRefresh reads it to
        /// pick the path.
        /// </summary>
        public class RefreshContext
        {
            public DateTime InitialRefreshRequestDateTime { get; set; }
            public bool StartedInBackground { get; set; }
            public int RetryCounter { get; set; }

            public bool UseCustomRefresh
            {
                // Without an override, RetryCounter 0 gives the custom REST refresh, 1 the
                // platform refresh and 2 the custom one again. Each retry after a failure
                // therefore tries the other path.
                get => (OverrideUseCustomRefresh.HasValue) ? OverrideUseCustomRefresh.Value : RetryCounter % 2 == 0;
            }
        }

        /// <summary>
        /// IsCompleted is true only when the refresh ended with ResponseStatus.Completed or was
        /// skipped because the token was already fresh. RefreshTaskId is -1 when no task existed.
        /// </summary>
        public class RefreshResult
        {
            public bool IsCompleted { get; set; }
            public int RefreshTaskId { get; set; }
            public ResponseStatus RefreshTaskResult { get; set; }
            public RefreshContext Context { get; set; }
        }

        /// <summary>
        /// Safety margin used by IsAccessTokenExpiredOrWillExpireSoon. With 60, a token that
        /// expires 45 seconds from now already counts as needing a refresh.
        /// </summary>
        public static int SecondsToRefreshBeforeExpiration { get; set; } = 60;

        /// <summary>
        /// Read at call time by the custom REST refresh for its request timeouts.
        /// </summary>
        public static int TokenRefreshNetworkTimeoutMillis { get; set; } = 20000;

        /// <summary>
        /// Copied once during static initialization, after the property above has its default of
        /// 20000. Changing TokenRefreshNetworkTimeoutMillis later does not change how long
        /// ExecuteTokenRefresh waits.
        /// </summary>
        private static readonly int TokenRefreshTimeout = TokenRefreshNetworkTimeoutMillis;

        public event EventHandler LoggedIn;
        public event EventHandler AuthenticatedEventHandler;
        public event EventHandler LoggedOut;
        public event EventHandler BeforeLogout;
        public event EventHandler ReloginNeeded;
        /// <summary>
        /// Hands the failed RefreshResult, including its context and retry count, to
        /// TokenRefreshFailed subscribers.
        /// </summary>
        public class TokenRefreshFailedEventArgs : EventArgs {
            public TokenRefreshFailedEventArgs(RefreshResult result) {
                Result = result;
            }

            public RefreshResult Result { get; set; }
        }
        public event EventHandler<TokenRefreshFailedEventArgs> TokenRefreshFailed;
        public event EventHandler<LoginFailedEventArgs> OnLoginFailed;

        /// <summary>
        /// Lazily creates a manager through the private constructor when none was constructed yet.
        /// That manager has no platformAuthManager, so only the custom refresh path can work
        /// through it.
        /// </summary>
        public static AuthManager Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new AuthManager();
                }
                return instance;
            }
        }

        private AuthManager() { }
        public AuthManager(IPlatformAuthManager platformAuthManager)
        {
            this.platformAuthManager = platformAuthManager;
            instance = this;
        }

        /// <summary>
        /// Builds the value for an Authorization header from the stored access token. With no token
        /// it yields just "Bearer ".
        /// </summary>
        public static string AuthorizationString => "Bearer " + AccessToken;

        /// <summary>
        /// These properties hold no state of their own. Reads and writes go straight to
        /// PlatformComponentsSettings, so static and instance members share one token set.
        /// </summary>
        public static string IdentityToken
        {
            get => PlatformComponentsSettings.IdentityToken;
            set => PlatformComponentsSettings.IdentityToken = value;
        }

        public static string AccessToken
        {
            get => PlatformComponentsSettings.AccessToken;
            set => PlatformComponentsSettings.AccessToken = value;
        }

        private static string RefreshToken
        {
            get => PlatformComponentsSettings.RefreshToken;
            set => PlatformComponentsSettings.RefreshToken = value;
        }

        /// <summary>
        /// Expiry of the access token in UTC milliseconds, as produced by
        /// DateTimeUtils.toUtcMillis. Logout stores -1, and the checks below treat any value of
        /// zero or less as "no expiry known".
        /// </summary>
        public static long ExpirationTimestamp
        {
            get => PlatformComponentsSettings.ExpirationTimestamp;
            set => PlatformComponentsSettings.ExpirationTimestamp = value;
        }
        public static bool IsAccessTokenExpired
        {
            get
            {
                // A missing expiry never counts as expired. Stored 1000 with now at 2000 gives
                // true; stored -1 gives false whatever the time.
                return ExpirationTimestamp > 0 && ExpirationTimestamp <= DateTimeUtils.toUtcMillis(DateTime.Now);
            }
        }
        public static bool IsAccessTokenExpiredOrWillExpireSoon
        {
            get
            {
                if (ExpirationTimestamp > 0)
                {
                    // Adds the margin to now before comparing. With a 60 s margin, an expiry 59 s
                    // away gives true and one 61 s away gives false. The strict comparison means
                    // exactly 60 s away gives false.
                    return ExpirationTimestamp < DateTimeUtils.toUtcMillis(DateTime.Now.AddSeconds(SecondsToRefreshBeforeExpiration));
                }
                return false;
            }
        }

        public bool IsLoggedIn
        {
            // Both the access token and PersonId must be present. The login methods here store
            // only tokens, so this stays false until PersonId is set, and Logout clears both.
            get => !string.IsNullOrEmpty(AccessToken) && !string.IsNullOrEmpty(PlatformComponentsSettings.PersonId);
        }

        /// <summary>
        /// Decodes the identity token payload without checking its signature and returns the email
        /// claim, or null when the claim is absent. ReadJwtToken throws when IdentityToken is null
        /// or not a JWT.
        /// </summary>
        public static string Email
        {
            get
            {
                var handler = new JwtSecurityTokenHandler();
                var token = handler.ReadJwtToken(IdentityToken);

                object email;
                if (!token.Payload.TryGetValue("email", out email))
                {
                    return null;
                }

                return (string)email;
            }
        }
        /// <summary>
        /// A token without an email_verified claim is treated as verified. The cast expects the
        /// claim to be a JSON boolean.
        /// </summary>
        public static bool EmailVerified
        {
            get
            {
                var handler = new JwtSecurityTokenHandler();
                var token = handler.ReadJwtToken(IdentityToken);

                object email_verified;
                if (!token.Payload.TryGetValue("email_verified", out email_verified))
                {
                    return true;
                }

                return (bool)email_verified;
            }
        }

        /// <summary>
        /// On an error result only OnLoginFailed is raised and stored tokens stay unchanged. On
        /// success all three tokens are replaced, the expiry is converted to UTC milliseconds and
        /// AuthenticatedEventHandler is raised. LoggedIn is not raised here; TriggerLoginEvent does
        /// that.
        /// </summary>
        public void HandleLogin(LoginResult loginResult)
        {

            if (loginResult.IsError)
            {
                OnLoginFailed?.InvokeSafely(this, new LoginFailedEventArgs(loginResult));

            }
            else
            {
                IdentityToken = loginResult.IdentityToken;
                AccessToken = loginResult.AccessToken;
                RefreshToken = loginResult.RefreshToken;

                ExpirationTimestamp = DateTimeUtils.toUtcMillis(loginResult.AccessTokenExpiration);
                AuthenticatedEventHandler?.InvokeSafely(this, null);

                Logger.Info($"[AuthManager.HandleLogin] expiration: {loginResult.AccessTokenExpiration}");

                foreach (var claim in loginResult.User.Claims)
                {
                    Logger.Debug("[AuthManager] " + claim.Type + " = " + claim.Value);
                }

            }

        }

        /// <summary>
        /// Runs attempts until one succeeds, one times out or the counter reaches the limit.
        /// Because the counter lives on the context, a reused context continues its count. With
        /// retries 3 and every attempt failing with Error, attempts 0 (custom), 1 (platform) and 2
        /// (custom) run, and the last result comes back with RetryCounter 3.
        /// </summary>
        internal RefreshResult ExecuteTokenRefreshWithRetries(RefreshContext context, int? retries = null)
        {

            retries ??= MaxRefreshRetries;

            RefreshResult result = null;

            while (context.RetryCounter < retries)
            {
                result = ExecuteTokenRefresh(context);
                if (result.IsCompleted)
                {
                    Logger.Warn($"Token refresh succeeded on {context.RetryCounter + 1}/{retries} try.");
                    return result;
                }

                // A timeout ends the loop at once. The task may still be running, and
                // HandleRefreshFailed treats TimedOut differently from other failures.
                if (result.RefreshTaskResult == ResponseStatus.TimedOut)
                {
                    return result;
                }

                Logger.Warn($"Token refresh failed on {context.RetryCounter + 1}/{retries} try.");
                context.RetryCounter++;
            }

            // result is null only when no attempt ran, for example when the context's RetryCounter
            // already equals the limit. A synthetic Error result is then returned.
            return result ?? new RefreshResult { Context = context, IsCompleted = false, RefreshTaskId = -1, RefreshTaskResult = ResponseStatus.Error };
        }

        /// <summary>
        /// The whole method, including the blocking wait, runs under taskLock. A second caller
        /// therefore blocks until the first finishes waiting, then usually finds a fresh token at
        /// the check below and returns without any network call.
        /// </summary>
        internal RefreshResult ExecuteTokenRefresh(RefreshContext context)
        {
            using var _ = PerformanceLogger.LogRegion("AuthManager.ExecuteTokenRefresh");

            lock (taskLock)
            {

                // Callers that queued on the lock while another refresh succeeded end up here and
                // report success using the id of the task that did the work.
                if (!IsAccessTokenExpiredOrWillExpireSoon)
                {
                    Logger.Error("Entering ExecuteTokenRefresh, but Access token seems to be already refreshed. Skipping refresh.");
                    return new RefreshResult
                    {
                        IsCompleted = true,
                        RefreshTaskId = refreshTask?.Id ?? -1,
                        RefreshTaskResult = ResponseStatus.Completed,
                        Context = context
                    };
                }

                Logger.AlwaysInfo("Executing Token Refresh");

                // A task that is still running can only be left over from an earlier call whose
                // wait timed out, because the lock is held for the whole wait. That task is
                // awaited again rather than replaced, and the path chosen by this context is then
                // ignored.
                if (refreshTask == null)
                {
                    Logger.Debug("refreshTask == null, creating a new refreshTask");
                    CreateRefreshTask(context.UseCustomRefresh);
                }
                else if (refreshTask.IsCompleted || refreshTask.IsFaulted || refreshTask.IsCanceled)
                {
                    Logger.Trace($"refreshTask{refreshTask.Id} not running: completed {refreshTask.IsCompleted}, canceled {refreshTask.IsCanceled}, faulted {refreshTask.IsFaulted}, status {refreshTask.Status.ToString()}");
                    Logger.Debug("creating a new refreshTask");
                    CreateRefreshTask(context.UseCustomRefresh);
                }
                else
                {
                    Logger.Debug($"refreshTask{refreshTask.Id} exists and seems to be running: completed {refreshTask.IsCompleted}, canceled {refreshTask.IsCanceled}, faulted {refreshTask.IsFaulted}, status {refreshTask.Status.ToString()}");
                }

                if (refreshTask == null)
                {
                    Logger.Error("refresh task could not be created");
                    return new RefreshResult
                    {
                        IsCompleted = false,
                        RefreshTaskId = -1,
                        RefreshTaskResult = ResponseStatus.Error,
                        Context = context
                    };
                }

                // Required for the custom path, whose task is created unstarted; without this
                // Start the wait below would always time out. The platform path's task is already
                // running because calling an async method starts it.
                CheckRefreshTaskStatus();

                // The token source is not connected to refreshTask. Cancelling it after a timeout
                // leaves the task running, and the next call can pick the task up at the reuse
                // branch above.
                using (CancellationTokenSource cts = new CancellationTokenSource())
                {

                    Logger.Debug($"waiting for maximum {TokenRefreshTimeout}");
                    bool finished;
                    try
                    {
                        // Wait returns false on timeout and throws AggregateException when the
                        // task faulted or was cancelled. Both exception cases are reported as
                        // Error.
                        finished = refreshTask.Wait(TokenRefreshTimeout, cts.Token);
                    }
                    catch (AggregateException exception)
                    {
                        Logger.Error($"refreshTask{refreshTask.Id} failed: " + exception.Message, exception);
                        return new RefreshResult
                        {
                            IsCompleted = false,
                            RefreshTaskId = refreshTask.Id,
                            RefreshTaskResult = ResponseStatus.Error,
                            Context = context
                        };
                    }
                    // Reported as TimedOut so ExecuteTokenRefreshWithRetries stops retrying
                    // instead of starting a second request beside the one still in flight.
                    if (!finished)
                    {
                        Logger.Debug($"refreshTask{refreshTask.Id}: completed {refreshTask.IsCompleted}, canceled {refreshTask.IsCanceled}, faulted {refreshTask.IsFaulted}, status {refreshTask.Status.ToString()}");
                        Logger.Debug($"refreshTask{refreshTask.Id}: waited for {TokenRefreshTimeout} seconds, cancelling");
                        cts.Cancel();
                        Logger.Debug($"cancelled refreshTask{refreshTask.Id}, status {refreshTask.Status.ToString()}");
                        return new RefreshResult
                        {
                            IsCompleted = false,
                            RefreshTaskId = refreshTask.Id,
                            RefreshTaskResult = ResponseStatus.TimedOut,
                            Context = context
                        };
                    }
                }

                Logger.Debug($"refreshTask{refreshTask.Id}: completed {refreshTask.IsCompleted}, canceled {refreshTask.IsCanceled}, faulted {refreshTask.IsFaulted}, status {refreshTask.Status.ToString()}");
                // The task has finished here, so Result does not block. Aborted (no refresh token)
                // and Error count as failures and lead to a retry on the other path.
                var refreshTaskResult = refreshTask.Result;

                if (refreshTaskResult != ResponseStatus.Completed)
                {
                    Logger.Error($"RefreshTaskResult: {refreshTaskResult}");
                }

                return new RefreshResult
                {
                    IsCompleted = refreshTask.IsCompleted && refreshTaskResult == ResponseStatus.Completed,
                    RefreshTaskId = refreshTask.Id,
                    RefreshTaskResult = refreshTaskResult,
                    Context = context
                };

            }
        }

        /// <summary>
        /// Logs the task's state and starts it only when it is still in Created. Callers must
        /// ensure refreshTask is not null.
        /// </summary>
        private static void CheckRefreshTaskStatus()
        {
            switch (refreshTask.Status)
            {
                case TaskStatus.Created:
                    Logger.Warn($"refreshTask{refreshTask.Id} was not started yet, starting it...");
                    refreshTask.Start();
                    break;

                case TaskStatus.WaitingForActivation:
                case TaskStatus.WaitingToRun:
                    Logger.Warn($"refreshTask{refreshTask.Id} waiting to run");
                    break;

                case TaskStatus.Running:
                case TaskStatus.WaitingForChildrenToComplete:
                    Logger.AlwaysInfo($"refreshTask{refreshTask.Id} running");
                    break;

                case TaskStatus.RanToCompletion:
                    Logger.AlwaysInfo($"refreshTask{refreshTask.Id} completed");
                    break;

                case TaskStatus.Canceled:
                    Logger.Warn($"refreshTask{refreshTask.Id} canceled");
                    break;

                case TaskStatus.Faulted:
                    Logger.Error($"refreshTask{refreshTask.Id} faulted. " + refreshTask.Exception?.ToStringWithAllInnerExceptions());
                    break;

                default:
                    Logger.Fatal("Unknown status: " + refreshTask.Status.ToString());
                    break;
            }
        }

        /// <summary>
        /// The custom path is wrapped in an unstarted task that runs on the thread pool once
        /// started. Calling RefreshTokensAsync runs its code on the calling thread, while taskLock
        /// is held, up to its first incomplete await.
        /// </summary>
        private void CreateRefreshTask(bool useCustomRefresh)
        {
            if (useCustomRefresh)
            {
                Logger.Debug("Using custom refresh");
                refreshTask = new Task<ResponseStatus>(RefreshTokensCustom);
            }
            else
            {
                Logger.Debug("Using standard auth0 refresh");
                refreshTask = RefreshTokensAsync();
            }

            Logger.Debug($"new refreshTask{refreshTask.Id} created, status {refreshTask.Status.ToString()}");
        }

        /// <summary>
        /// Returns Aborted at once when no refresh token is stored. On success the identity and
        /// access tokens are replaced, and the expiry becomes now plus ExpiresIn seconds; now at
        /// 1,000,000 ms with ExpiresIn 3600 gives 4,600,000. The old refresh token is kept when the
        /// server sends no new one. A null or error result gives Error.
        /// </summary>
        private async Task<ResponseStatus> RefreshTokensAsync()
        {

            if (string.IsNullOrWhiteSpace(RefreshToken))
            {
                Logger.Error("Cannot refresh token without RefreshToken, RefreshToken is null or empty!");
                return ResponseStatus.Aborted;
            }

            Logger.AlwaysInfo("[AuthManager] refreshing access token using refresh token");
            RefreshTokenResult refreshTokenResult = await platformAuthManager.RefreshTokenAsync(RefreshToken);

            if (refreshTokenResult != null && !refreshTokenResult.IsError)
            {

                IdentityToken = refreshTokenResult.IdentityToken;
                AccessToken = refreshTokenResult.AccessToken;
                ExpirationTimestamp = DateTimeUtils.toUtcMillis(DateTime.Now) + 1000 * refreshTokenResult.ExpiresIn;

                if (refreshTokenResult.RefreshToken != null)
                {
                    RefreshToken = refreshTokenResult.RefreshToken;
                }

                Logger.Debug($"[AuthManager.refreshTokens] expiration_in: {refreshTokenResult.ExpiresIn}");
                Logger.AlwaysInfo($"[AuthManager.refreshTokens] expiration: {DateTimeUtils.toDateTimeLocal(ExpirationTimestamp)}");

                return ResponseStatus.Completed;

            }

            Logger.Error("[AuthManager.refreshTokens] refreshing access token failed: " + refreshTokenResult?.Error);

            return ResponseStatus.Error;
           
        }

        /// <summary>
        /// Synchronous refresh with a POST to the token endpoint using the refresh_token grant. The
        /// outcome becomes a ResponseStatus that ExecuteTokenRefresh and the retry loop act on:
        /// TimedOut for timeouts and network-looking failures, Error for other failures, Completed
        /// only when both access_token and expires_in arrive.
        /// </summary>
        private ResponseStatus RefreshTokensCustom()
        {

            if (string.IsNullOrWhiteSpace(RefreshToken))
            {
                Logger.Error("Cannot refresh token without RefreshToken, RefreshToken is null or empty!");
                return ResponseStatus.Aborted;
            }

            try
            {
                Logger.AlwaysInfo("[AuthManager] refreshing access token using refresh token");
                Logger.Debug("[AuthManager.RefreshTokenCustom] start");

                string url = "https://" + AuthConstants.AuthBaseUrl + "/oauth/token";
                Logger.Trace("[AuthManager.RefreshTokenCustom] url: " + url);

                var client = new RestClient(url);

                // Both timeouts come from TokenRefreshNetworkTimeoutMillis as read now,
                // independent of the fixed wait in ExecuteTokenRefresh.
                var request = new RestRequest(Method.POST) { Timeout = TokenRefreshNetworkTimeoutMillis, ReadWriteTimeout = TokenRefreshNetworkTimeoutMillis };
                request.AddHeader("content-type", "application/json");
                string body = "{ \"grant_type\": \"refresh_token\", \"client_id\": \"" + AuthConstants.AuthClientId +
                               "\", \"refresh_token\": \"" + RefreshToken + "\" }";
                request.AddParameter("application/json", body, ParameterType.RequestBody);

                Logger.Debug("[AuthManager.RefreshTokenCustom] executing request");
                var response = client.Execute(request);

                Logger.Debug($"[AuthManager.RefreshTokenCustom] ResponseStatus: {response.ResponseStatus}");
                Logger.Debug($"[AuthManager.RefreshTokenCustom] StatusCode: {response.StatusCode}");

                if (response.ResponseStatus == ResponseStatus.TimedOut)
                {
                    Logger.Error($"[AuthManager.RefreshTokenCustom] Timed out (ResponseStatus.TimedOut), StatusCode: {response.StatusCode}");
                    return ResponseStatus.TimedOut;
                }
                else if ((response.ResponseStatus != ResponseStatus.Completed) || (response.StatusCode != HttpStatusCode.OK))
                {

                    Logger.Error($"[AuthManager.RefreshTokenCustom] Refresh failed: StatusCode: {response.StatusCode}; " +
                                $"ResponseStatus: {response.ResponseStatus}; " +
                                $"ResponseError: {response.ErrorMessage}; " +
                                $"ResponseExceptionType: {response.ErrorException?.GetType()?.Name}" +
                                $"ResponseExceptionMessage: {response.ErrorException?.Message}" +
                                $"ResponseExceptionStackTrace: {response.ErrorException?.StackTrace}");

                    // Network problems are mapped to TimedOut. The retry loop then stops, and
                    // HandleRefreshFailed without a subscriber keeps the user logged in instead of
                    // forcing a new login.
                    if (IsNetworkRelatedFailure(response))
                    {
                        return ResponseStatus.TimedOut;
                    }

                    return ResponseStatus.Error;
                }

                // Values are dynamic; Newtonsoft reads JSON integers as long, and the int cast
                // below converts that at run time. A response with expires_in 86400 sets the
                // expiry to now plus 86,400,000 ms.
                var variables = JsonConvert.DeserializeObject<Dictionary<string, dynamic>>(response.Content);

                if (variables.ContainsKey("access_token"))
                {
                    AccessToken = (string)variables["access_token"];
                }
                else
                {
                    Logger.Error("[AuthManager.RefreshTokenCustom] No AccessToken returned!");
                    return ResponseStatus.Error;
                }

                if (variables.ContainsKey("expires_in"))
                {
                    ExpirationTimestamp = DateTimeUtils.toUtcMillis(DateTime.Now) + 1000 * (int)variables["expires_in"];
                }
                else
                {
                    Logger.Error("[AuthManager.RefreshTokenCustom] No ExpirationTime returned!");
                    return ResponseStatus.Error;
                }

                // The identity token is optional in this response. Without it the previous
                // identity token stays stored.
                if (variables.ContainsKey("id_token"))
                {
                    IdentityToken = (string)variables["id_token"];
                }

                Logger.AlwaysInfo($"[AuthManager.RefreshTokenCustom] expiration: {DateTimeUtils.toDateTimeLocal(ExpirationTimestamp)}");

                return ResponseStatus.Completed;
            }
            catch (TimeoutException exception)
            {
                Logger.Error("[AuthManager.RefreshTokenCustom] Timed out: " + exception.Message, exception);
                return ResponseStatus.TimedOut;
            }
            catch (Exception exception)
            {
                Logger.Error("[AuthManager.RefreshTokenCustom] Exception: " + exception.Message, exception);
                return ResponseStatus.Error;
            }
        }

        /// <summary>
        /// Classifies a failed response by substrings of the top-level exception message
        /// (case-sensitive) or by its type. Inner exceptions are not examined, and a response
        /// without an exception yields false.
        /// </summary>
        private static bool IsNetworkRelatedFailure(IRestResponse response)
        {
            if (response.ErrorException?.Message?.Contains("timed out") == true)
            {
                Logger.Warn("[AuthManager.IsNetworkRelatedFailure] Matched 'timed out': " + response.ErrorException?.Message);
                return true;
            }

            if (response.ErrorException?.Message?.Contains("ConnectFailure") == true)
            {
                Logger.Warn("[AuthManager.IsNetworkRelatedFailure] Matched 'ConnectFailure': " + response.ErrorException?.Message);
                return true;
            }

            if (response.ErrorException?.Message?.Contains("Unable to read data from the transport connection") == true)
            {
                Logger.Warn("[AuthManager.IsNetworkRelatedFailure] Matched 'Unable to read data from the transport connection': " + response.ErrorException?.Message);
                return true;
            }

            if (response.ErrorException?.Message?.Contains("SecureChannelFailure") == true)
            {
                Logger.Warn("[AuthManager.IsNetworkRelatedFailure] Matched 'SecureChannelFailure': " + response.ErrorException?.Message);
                return true;
            }

            if (response.ErrorException?.Message?.Contains("NameResolutionFailure") == true)
            {
                Logger.Warn("[AuthManager.IsNetworkRelatedFailure] Matched 'NameResolutionFailure': " + response.ErrorException?.Message);
                return true;
            }

            if (response.ErrorException is TimeoutException)
            {
                Logger.Warn("[AuthManager.IsNetworkRelatedFailure] Matched TimeoutException: " + response.ErrorException?.ToString());
                return true;
            }

            return false;
        }

        /// <summary>
        /// Only raises ReloginNeeded; showing a login is left to its subscribers.
        /// </summary>
        public void TriggerLogin()
        {
            Logger.Debug("Login triggered");

            ReloginNeeded?.InvokeSafely(this, null);
        }

        /// <summary>
        /// BeforeLogout fires while the tokens are still stored, so subscribers can still use them.
        /// Setting the expiry to -1 makes both expiry checks report false afterwards. LoggedOut
        /// fires once everything is cleared.
        /// </summary>
        public void Logout()
        {

            BeforeLogout?.InvokeSafely(this, EventArgs.Empty);

            IdentityToken = null;
            AccessToken = null;
            RefreshToken = null;
            ExpirationTimestamp = -1;

            PlatformComponentsSettings.PersonId = null;

            LoggedOut?.InvokeSafely(this, null);

        }

        /// <summary>
        /// A subscriber takes over all handling. Without one, a TimedOut result keeps the session,
        /// while any other result, including null, logs out and raises ReloginNeeded.
        /// </summary>
        public void HandleRefreshFailed(RefreshResult result)
        {
            if (TokenRefreshFailed == null)
            {
                if (result != null && result.RefreshTaskResult == ResponseStatus.TimedOut)
                {
                    Logger.Warn("No subscription on TokenRefreshFailed, but result is TimedOut, thus not triggering relogin");
                    return;
                }

                Logger.Warn("No subscription on TokenRefreshFailed, triggering default relogin method");
                Logout();
                TriggerLogin();
                return;
            }

            TokenRefreshFailed.InvokeSafely(this, new TokenRefreshFailedEventArgs(result));
        }

        /// <summary>
        /// A token without a sub claim allows a password change. Otherwise only subjects beginning
        /// with "auth0" do: "auth0|42" gives true, "google|42" gives false. Throws like Email when
        /// the identity token is missing or malformed.
        /// </summary>
        public bool CanChangePassword()
        {
            var handler = new JwtSecurityTokenHandler();
            var token = handler.ReadJwtToken(IdentityToken);

            object subject;
            if (!token.Payload.TryGetValue("sub", out subject))
            {
                return true;
            }

            return ((string)subject).StartsWith("auth0");
        }

        /// <summary>
        /// Maps the sub claim's prefix to a provider; a missing claim or an unmatched prefix gives
        /// UNKNOWN. A subject "facebook|7" yields FACEBOOK.
        /// </summary>
        public LoginProviderType LoginProvider
        {
            get
            {
                var handler = new JwtSecurityTokenHandler();
                var token = handler.ReadJwtToken(IdentityToken);

                object sub;
                if (!token.Payload.TryGetValue("sub", out sub))
                {
                    return LoginProviderType.UNKNOWN;
                }

                var subject = (string)sub;

                if (subject.StartsWith("auth0"))
                {
                    return LoginProviderType.AUTH0;
                }
                if (subject.StartsWith("google"))
                {
                    return LoginProviderType.GOOGLE;
                }
                if (subject.StartsWith("facebook"))
                {
                    return LoginProviderType.FACEBOOK;
                }

                return LoginProviderType.UNKNOWN;
            }
        }

        /// <summary>
        /// Returns false without a request when offline. Otherwise it sends a password-change
        /// request for the given address and returns true only for HTTP 200; exceptions are logged
        /// and give false.
        /// </summary>
        public async Task<bool> ChangePasswordAsync(string email)
        {

            if (!CrossConnectivity.Current.IsConnected)
            {
                return false;
            }

            try
            {

                var client = new RestClient("https://" + AuthConstants.AuthBaseUrl + "/dbconnections/change_password");
                var request = new RestRequest(Method.POST);
                request.AddHeader("content-type", "application/json");
                request.AddParameter("application/json", JsonConvert.SerializeObject(new
                                                                              {
                                                                                  client_id = AuthConstants.AuthClientId,
                                                                                  email = email,
                                                                                  connection = AuthConstants.AuthDbConnectionName
                                                                              }),
                                                                              ParameterType.RequestBody);
                var response = await client.ExecuteTaskAsync(request);
                return response.StatusCode == HttpStatusCode.OK;

            }
            catch (Exception e)
            {
                Logger.Error("[AuthManager.ChangePassword] " + e.Message, e);
                return false;
            }

        }

        /// <summary>
        /// LoggedIn is raised only here, so callers decide when a login counts as finished, for
        /// example after PersonId is set.
        /// </summary>
        public void TriggerLoginEvent()
        {
            LoggedIn?.InvokeSafely(this, null);
        }

        /// <summary>
        /// Password-grant login that blocks until the server answers. Returns false when offline,
        /// on any non-200 response or when the body has an error key. Each token field present in
        /// the response is stored and missing ones keep their old values. AuthenticatedEventHandler
        /// is then raised.
        /// </summary>
        public bool LoginEmailPassword(string email, string password, string Auth0ClientSecret)
        {
            if (!CrossConnectivity.Current.IsConnected)
            {
                return false;
            }

            try
            {

                string url = "https://" + AuthConstants.AuthBaseUrl + "/oauth/token";
                Logger.Trace("[AuthManager.LoginEmailPassword] url: " + url);

                var client = new RestClient(url);
                var request = new RestRequest(Method.POST);
                request.AddHeader("content-type", "application/json");
                // offline_access in the scope asks for a refresh token, which the refresh paths
                // above need.
                string body = JsonConvert.SerializeObject(new
                {
                    grant_type = "password",
                    username = email,
                    password = password,
                    audience = AuthConstants.AuthAudience,
                    scope = "openid profile email offline_access",
                    client_id = AuthConstants.AuthClientId,
                    client_secret = Auth0ClientSecret
                });
                request.AddParameter("application/json", body, ParameterType.RequestBody);
                var response = client.Execute(request);

                Logger.Debug("[AuthManager.LoginEmailPassword] response status: " + Enum.GetName(typeof(ResponseStatus), response.ResponseStatus));

                if ((response.ResponseStatus != ResponseStatus.Completed) || (response.StatusCode != HttpStatusCode.OK))
                {
                    return false;
                }

                var variables = JsonConvert.DeserializeObject<Dictionary<string, dynamic>>(response.Content);

                if (variables.ContainsKey("error"))
                {
                    return false;
                }

                if (variables.ContainsKey("access_token"))
                {
                    AccessToken = (string)variables["access_token"];
                }

                if (variables.ContainsKey("refresh_token"))
                {
                    RefreshToken = (string)variables["refresh_token"];
                }

                if (variables.ContainsKey("id_token"))
                {
                    IdentityToken = (string)variables["id_token"];
                }

                if (variables.ContainsKey("expires_in"))
                {
                    // Same expiry arithmetic as the refresh paths. Without expires_in the stored
                    // expiry is left unchanged.
                    ExpirationTimestamp = DateTimeUtils.toUtcMillis(DateTime.Now) + 1000 * (int)variables["expires_in"];
                }

                AuthenticatedEventHandler?.InvokeSafely(this, null);

                return true;
            }
            catch (Exception e)
            {

                Logger.Error("[AuthManager.LoginEmailPassword] " + e.Message, e);
                return false;
            }

        }

        /// <summary>
        /// Signs up first and, only when that returns HTTP 200, logs in with the same credentials.
        /// If the login step fails after sign-up, the result is false even though the account now
        /// exists.
        /// </summary>
        public bool RegisterAndLoginEmailPassword(string email, string password, string Auth0ClientSecret)
        {

            if (!CrossConnectivity.Current.IsConnected)
            {
                return false;
            }

            try
            {

                string url = "https://"+AuthConstants.AuthBaseUrl + "/dbconnections/signup";
                Logger.Trace("[AuthManager.RegisterAndLoginEmailPassword] url: " + url);

                var client = new RestClient(url);
                var request = new RestRequest(Method.POST);
                request.AddHeader("content-type", "application/json");
                string body = JsonConvert.SerializeObject(new
                {
                    client_id = AuthConstants.AuthClientId,
                    email = email,
                    password = password,
                    connection = AuthConstants.AuthDbConnectionName
                });
                request.AddParameter("application/json", body, ParameterType.RequestBody);
                var response = client.Execute(request);

                // The full response body is written at trace level, which helps when sign-up is
                // rejected.
                Logger.Trace("[AuthManager.RegisterAndLoginEmailPassword] response: " + response.Content);
                Logger.Debug("[AuthManager.RegisterAndLoginEmailPassword] response status: " + Enum.GetName(typeof(ResponseStatus), response.ResponseStatus));

                if ((response.ResponseStatus != ResponseStatus.Completed) || (response.StatusCode != HttpStatusCode.OK))
                {

                    return false;

                }

                return LoginEmailPassword(email, password, Auth0ClientSecret);

            }
            catch (Exception e)
            {

                Logger.Error("[AuthManager.RegisterAndLoginEmailPassword] " + e.Message, e);
                return false;

            }

        }

    }
}
