/*
 * Forwards analytics events and errors to App Center. Every error report carries the app's log
 * file text as an attachment named AppLogs, whether it is built from an event name or passed in as
 * an exception.
 */
using System;
using System.Collections.Generic;
using System.IO;
using DorfFunkShared.Services.AppCenter;
using de.bravavex.vellania.dd.SharedComponents.Util;
using Microsoft.AppCenter.Analytics;
using Microsoft.AppCenter.Crashes;

namespace DorfFunkShared.Shared
{
    public class AppCenterEventLogger : IAppCenterEventLogger
    {
        #region IAppCenterEventLogger

        public void TrackEvent(string name, IDictionary<string, string> properties = null)
        {
            Analytics.TrackEvent(name, properties);
        }

        public void TrackError(string name, IDictionary<string, string> properties = null,
            Exception innerException = null)
        {
            Exception exception;

            // A name-only error is wrapped in a LoggingEventException so that Crashes always
            // receives an exception object; a given inner exception is kept inside it.
            if (innerException != null)
            {
                exception = new LoggingEventException(name, innerException);
            }
            else
            {
                exception = new LoggingEventException(name);
            }

            Crashes.TrackError(exception, properties, GetErrorAttachmentLogs());
        }

        public void TrackError(Exception exception, IDictionary<string, string> properties = null)
        {
            Crashes.TrackError(exception, properties, GetErrorAttachmentLogs());
        }

        /// <summary>
        /// Looks for logs/dorfFunkLogFile.txt under the system temp path, joined by plain string
        /// concatenation.
        /// </summary>
        public static ErrorAttachmentLog[] GetErrorAttachmentLogs(ErrorReport errorReport = null)
        {
            var tempPath = System.IO.Path.GetTempPath();
            var fileName = "logs/dorfFunkLogFile.txt";
            
            // Either branch returns a one-element array, so every report gets exactly one AppLogs
            // attachment: the file's text, or a placeholder message when the file does not exist.
            if (File.Exists(tempPath + fileName))
            {
                return new[] {ErrorAttachmentLog.AttachmentWithText(FileUtils.ReadAllTextFromLocked(tempPath + fileName), "AppLogs")};
            }
            else
            {
                return new[] {ErrorAttachmentLog.AttachmentWithText("No log file found", "AppLogs")};
            }
        }

        #endregion
    }
}
