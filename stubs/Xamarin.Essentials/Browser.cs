// Stand-in for Xamarin.Essentials' Browser and Email: off a phone there is no browser or mail app
// to open, so each page opened and each mail composed is recorded (OpenedUris, ComposedMessages)
// for the host or a test to read, as the Android stand-in records the activities it would start.
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Xamarin.Essentials
{
    public enum BrowserLaunchMode { SystemPreferred, External }

    public static class Browser
    {
        /// <summary>The addresses opened, in order.</summary>
        public static List<Uri> OpenedUris { get; } = new List<Uri>();

        public static Task<bool> OpenAsync(string uri) => OpenAsync(new Uri(uri), BrowserLaunchMode.SystemPreferred);

        public static Task<bool> OpenAsync(string uri, BrowserLaunchMode launchMode) => OpenAsync(new Uri(uri), launchMode);

        public static Task<bool> OpenAsync(Uri uri, BrowserLaunchMode launchMode)
        {
            lock (OpenedUris)
            {
                OpenedUris.Add(uri);
            }

            return Task.FromResult(true);
        }
    }

    public class EmailMessage
    {
        public string Subject { get; set; }
        public List<string> To { get; set; } = new List<string>();
    }

    public static class Email
    {
        /// <summary>The mails handed to the composer, in order.</summary>
        public static List<EmailMessage> ComposedMessages { get; } = new List<EmailMessage>();

        public static Task ComposeAsync(EmailMessage message)
        {
            lock (ComposedMessages)
            {
                ComposedMessages.Add(message);
            }

            return Task.CompletedTask;
        }
    }
}
