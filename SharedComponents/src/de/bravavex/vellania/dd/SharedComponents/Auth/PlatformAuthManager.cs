/*
 * Runs the Auth0 browser login and token refresh through one shared Auth0Client.
 * LoginPreparationAsync builds the authorize request, keeps its AuthorizeState and returns the
 * start URL, which OpenUrlInBrowser can open in the system browser. The redirect's intent data
 * then goes to ProcessLoginCallback, which checks it against that stored state and passes the
 * LoginResult to AuthManager.HandleLogin. RefreshTokenAsync renews tokens from a stored refresh
 * token. With no connection, both network calls return null without contacting the server.
 */
using Android.Content;
using Android.Net;
using Auth0.OidcClient;
using de.bravavex.vellania.dd.BaseComponents;
using RENLAVO.PlatformComponents.Authentication;
using IdentityModel.OidcClient;
using IdentityModel.OidcClient.Results;
using Plugin.Connectivity;
using Plugin.CurrentActivity;
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;

namespace de.bravavex.vellania.dd.SharedComponents.Auth
{
    public class PlatformAuthManager : IPlatformAuthManager
    {
        private static PlatformAuthManager instance;

        /// <summary>
        /// Holds the state of the last prepared login, which ProcessLoginCallback needs to check
        /// the response. Each LoginPreparationAsync call replaces it, so only the most recent login
        /// can be completed.
        /// </summary>
        private AuthorizeState authorizeState;

        /// <summary>
        /// Set this before Instance is first read, because the constructor hands it to the
        /// Auth0Client once. Later assignments do not reach the existing client.
        /// </summary>
        public static HttpMessageHandler HttpMessageHandler { get; set; }

        public static PlatformAuthManager Instance
        {
            get { return instance ?? (instance = new PlatformAuthManager()); }
        }

        private Auth0Client Client { get; }

        private PlatformAuthManager()
        {
            var options = new Auth0ClientOptions
            {
                Domain = AuthConstants.AuthBaseUrl,
                ClientId = AuthConstants.AuthClientId,
                Scope = AuthConstants.Scope
            };
            Client = new Auth0Client(options, HttpMessageHandler);
        }

        public Task<RefreshTokenResult> RefreshTokenAsync(String refreshToken)
        {
            // Offline, the caller gets a completed task whose result is null, so null must be read
            // as "not refreshed".
            if (!CrossConnectivity.Current.IsConnected)
            {
                return Task.FromResult((RefreshTokenResult)null);
            }

            try
            {
                return Client.RefreshTokenAsync(refreshToken);
            }
            catch (Exception e)
            {
                Logger.Error("[PlatformAuthManager.RefreshTokenAsync] " + e.Message, e);
                return Task.FromResult((RefreshTokenResult)null);
            }
        }

        public async Task<string> LoginPreparationAsync()
        {
            if (!CrossConnectivity.Current.IsConnected)
            {
                return null;
            }

            try
            {
                Logger.AlwaysInfo("Login Started");
                
                var auth0parameters =
                    new Dictionary<string, string>
                    {
                        {"audience", AuthConstants.AuthAudience},
                    };

                if (SharedSettings.StartAuth0InRegistrationMode)
                {
                    // Asks the hosted Auth0 page to open on its sign-up screen instead of the
                    // login screen.
                    auth0parameters.Add("initialScreen", "signUp");
                }
                
                var authorizeState = await Client
                    .PrepareLoginAsync(auth0parameters)
                    .ConfigureAwait(continueOnCapturedContext: false);
                this.authorizeState = authorizeState;
                return authorizeState.StartUrl;
            }
            catch (Exception e)
            {
                Logger.Error("[PlatformAuthManager.LoginAsyncPreparation] " + e.Message, e);
                return null;
            }
        }

        /// <summary>
        /// Because the method is async void, callers cannot await it or see its errors. Exceptions
        /// are logged here, and a successful result reaches the app only through HandleLogin.
        /// </summary>
        public async void ProcessLoginCallback(string intentDataString)
        {
            // Returns silently when no login was prepared in this process, since the state is kept
            // only in memory.
            if (authorizeState == null || intentDataString == null)
            {
                return;
            }

            try
            {
                // With ConfigureAwait(false), HandleLogin may run on a thread-pool thread rather
                // than the UI thread.
                LoginResult loginResult = await Client
                    .ProcessResponseAsync(intentDataString, authorizeState)
                    .ConfigureAwait(continueOnCapturedContext: false);

                RENLAVO.PlatformComponents.Authentication.AuthManager.Instance.HandleLogin(loginResult);
            }
            catch (Exception e)
            {
                Logger.Error("[PlatformAuthManager.processLoginCallback] Error");
                Logger.Error("Starting-via-AppIcon-from-background-Exception: " + e.Message, e);
                Logger.Error("InnerException: " + e.InnerException?.ToString());
                Logger.Error(".GetBaseException: " + e.GetBaseException()?.ToString());
                Logger.Error("Source: " + e.Source);
                Logger.Error("StackTrace: " + e.StackTrace);
                Logger.Error("TargetSite: " + e.TargetSite?.ToString());
             }
        }

        public static void OpenUrlInBrowser(string url)
        {
            var intent = new Intent(Intent.ActionView, Android.Net.Uri.Parse(url));
            // NewTask lets the browser start in its own task, and the current activity must be
            // available to launch it.
            intent.AddFlags(ActivityFlags.NewTask);
            CrossCurrentActivity.Current.Activity.StartActivity(intent);
        }
    }
}
