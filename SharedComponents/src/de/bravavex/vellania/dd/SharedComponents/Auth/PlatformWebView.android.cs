/*
 * Lets the OIDC client run its login page on Android. It opens the start URL in an external
 * activity and then waits until the ActivityMediator reports the redirect, which completes the
 * returned task. Both StartUrl and EndUrl must be non-blank, or the call throws before anything is
 * opened.
 */
using System;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Android.Net;
using Auth0.OidcClient;
using IdentityModel.OidcClient.Browser;

namespace de.bravavex.vellania.dd.SharedComponents.Auth
{
    public class PlatformWebView : IBrowser
    {
        public Task<BrowserResult> InvokeAsync(BrowserOptions options, System.Threading.CancellationToken cancellationToken = default)
        {
            if (string.IsNullOrWhiteSpace(options.StartUrl))
            {
                throw new ArgumentException("Missing StartUrl", nameof(options));
            }

            if (string.IsNullOrWhiteSpace(options.EndUrl))
            {
                throw new ArgumentException("Missing EndUrl", nameof(options));
            }

            var tcs = new TaskCompletionSource<BrowserResult>();

            // Removes itself first, so a single login completes the task only once. The message
            // "UserCancel" becomes a cancelled result, and any other string becomes a successful
            // Response.
            void _messageReceiver(string response)
            {
                ActivityMediator.Instance.ActivityMessageReceived -= _messageReceiver;

                if (response == "UserCancel")
                {
                    tcs.SetResult(new BrowserResult()
                    {
                        ResultType = BrowserResultType.UserCancel
                    });
                    return;
                }

                tcs.SetResult(new BrowserResult
                {
                    Response = response,
                    ResultType = BrowserResultType.Success
                });
            }

            // Subscribes before the browser starts, so a fast redirect cannot arrive before anyone
            // is listening.
            ActivityMediator.Instance.ActivityMessageReceived += _messageReceiver;

            Android.Net.Uri uri = Android.Net.Uri.Parse(options.StartUrl);
            Intent intent = new Intent(Intent.ActionView, uri);
            //Without these flags the system opens an additional clean instance of the browser when
            //the app is already running, and the custom uri scheme is used.
            intent
                .AddFlags(ActivityFlags.NoHistory)
                .AddFlags(ActivityFlags.NewTask);
            // Android also requires NewTask here, because Application.Context is not an Activity.
            Application.Context.StartActivity(intent);
            return tcs.Task;
        }
    }
}
