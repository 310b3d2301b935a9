/*
 * A trace listener that discards every Write and WriteLine call. Its private helpers format a
 * message, detail text and stack trace either as a short text or as a timestamped report with
 * platform details, and can send that report by email.
 */
using System;
using System.Diagnostics;
using Plugin.Messaging;
using Xamarin.Forms;

namespace DorfFunkShared.Shared
{
    internal class AlertDisplayTraceListener : TraceListener
    {
        private const int StackFramesToSkip = 5;

        /// <summary>
        /// True only when the messaging plugin is supported on this platform and its email
        /// messenger says it can send.
        /// </summary>
        private bool CanSendAsMail => CrossMessaging.IsSupported && CrossMessaging.Current.EmailMessenger.CanSendEmail;


        public override void Write(string message)
        {
        }


        public override void WriteLine(string message)
        {
        }

        private static string GetFullDescription(string message, string detailMessage, StackTrace stackTrace)
        {
            DateTime timeStampUtc = DateTime.UtcNow;

            // The UTC time is taken when formatting runs, followed by platform and device idiom,
            // then message, detail and stack trace, each under its own heading.
            return string.Format("\nTimestamp (UTC):\n{0} {1}\n\nPlatform:\n{2} ({3})\n\nMessage:\n{4}\n\nDetail Message:\n{5}\n\nStack Trace:\n{6}",
                timeStampUtc.ToLongDateString(), timeStampUtc.ToLongTimeString(), Device.RuntimePlatform, Device.Idiom.ToString(), message, detailMessage, stackTrace);
        }

        private static string GetShortDescription(string message, string detailMessage, StackTrace stackTrace)
        {
            return string.Format("{0}\n{1}\n{2}", message, detailMessage, stackTrace);
        }


        private static void SendAsMail(string message, string detailMessage, StackTrace stackTrace)
        {
            // The subject puts "Assertion: " before the message, and the body is the full
            // timestamped description.
            IEmailMessage emailMessage = new EmailMessageBuilder()
                .Subject("Assertion: " + message)
                .Body(GetFullDescription(message, detailMessage, stackTrace)).Build();
            CrossMessaging.Current.EmailMessenger.SendEmail(emailMessage);
        }
    }
}
