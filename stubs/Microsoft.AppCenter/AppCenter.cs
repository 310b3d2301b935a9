// Stand-in for Microsoft.AppCenter's Analytics and Crashes (not served here). There is no App
// Center to send to: a tracked event or error is written to the app's log through BaseComponents'
// Logger, so it can still be read there.
using System;
using System.Collections.Generic;
using System.Linq;
using de.bravavex.vellania.dd.BaseComponents;

namespace Microsoft.AppCenter.Analytics
{
    public static class Analytics
    {
        public static void TrackEvent(string name, IDictionary<string, string> properties = null)
        {
            Logger.Debug("[AppCenter] event: " + name + Describe(properties));
        }

        internal static string Describe(IDictionary<string, string> properties)
        {
            return properties == null || properties.Count == 0
                ? ""
                : " {" + string.Join(", ", properties.Select(p => p.Key + "=" + p.Value)) + "}";
        }
    }
}

namespace Microsoft.AppCenter.Crashes
{
    /// <summary>A text attached to an error report; here it is written to the log with the error.</summary>
    public class ErrorAttachmentLog
    {
        public string Text { get; private set; }
        public string FileName { get; private set; }

        public static ErrorAttachmentLog AttachmentWithText(string text, string fileName)
        {
            return new ErrorAttachmentLog { Text = text, FileName = fileName };
        }
    }

    /// <summary>A crash report of an earlier session; there are none here.</summary>
    public class ErrorReport
    {
    }

    public static class Crashes
    {
        public static void TrackError(Exception exception, IDictionary<string, string> properties = null, params ErrorAttachmentLog[] attachments)
        {
            Logger.Error("[AppCenter] error: " + exception?.Message + Analytics.Analytics.Describe(properties)
                + " (" + (attachments?.Length ?? 0) + " attachment(s))", exception);
        }
    }
}
