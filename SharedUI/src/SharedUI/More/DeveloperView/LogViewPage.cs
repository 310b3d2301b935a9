/*
 * Shows a log as read-only text on a scrolling page, with toolbar buttons that jump to the start
 * or end and share the text. LogViewPageBase rebuilds the toolbar and the editor each time the
 * page appears, taking the text from the abstract GetLogText. Sharing uses GetMailMessage and
 * GetMailSubject. PerformanceLogViewPage supplies the performance logger's details and adds a
 * Clear button. LogViewPage reads the logger's file and puts device, system, app and backend
 * details in front of the shared message.
 */
using System;
using System.Collections.Generic;
using RENLAVO.PlatformComponents.Settings;
using de.bravavex.vellania.dd.BaseComponents;
using de.bravavex.vellania.dd.SharedComponents;
using de.bravavex.vellania.dd.SharedComponents.Util;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace SharedUI.More.DeveloperView
{
    public abstract class LogViewPageBase : ContentPage
    {
        /// <summary>
        /// Created anew in OnAppearing and null until then, so members that touch it, such as the
        /// clear action, rely on the page having appeared.
        /// </summary>
        protected Editor Editor { get; private set; }

        private ScrollView _scrollView;

        protected abstract string GetLogText();

        protected abstract string GetMailSubject();

        /// <summary>
        /// Clearing first means repeated appearances rebuild the same items instead of adding
        /// duplicates. The scroll actions read _scrollView only when tapped, which is after
        /// OnAppearing has assigned it.
        /// </summary>
        protected virtual void CreateToolbar()
        {
            ToolbarItems.Clear();
            ToolbarItems.Add(new ToolbarItem("To begin","",() => {_scrollView.ScrollToAsync(Editor, ScrollToPosition.Start, false);}));
            ToolbarItems.Add(new ToolbarItem("To end","",() => {_scrollView.ScrollToAsync(Editor, ScrollToPosition.End, false);}));
            ToolbarItems.Add(new ToolbarItem("Send", "", SendAsMail));
        }

        // action handler
        private async void SendAsMail()
        {
            // Sharing and event tracking sit in separate try blocks, so a failed share still
            // records the tracking event, and neither exception escapes this async void handler.
            try
            {
                ShareTextRequest shareText = new ShareTextRequest
                {
                    Text = GetMailMessage(),
                    Title = GetMailSubject()
                };
                await Share.RequestAsync(shareText);
            }
            catch (Exception e)
            {
                Logger.Warn("Could not send Email", e);
            }


            try
            {
                // The event carries the local time in invariant-culture format and the current
                // person id.
                Dictionary<string, string> dictionary = new Dictionary<string, string>
                {
                    {"Date", DateTime.Now.ToString(System.Globalization.CultureInfo.InvariantCulture)},
                    {"PersonId", PlatformComponentsSettings.PersonId},

                };
                SharedAppCenterManager.Instance.TrackError("LogViewer", dictionary);
            }
            catch (Exception e)
            {
                Logger.Warn("Could not send AppCenter Event", e);
            }
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();

            CreateToolbar();

            // A disabled editor shows the text without letting the user edit it. The text is read
            // only here, so new log entries appear only when the page appears again.
            Editor = new Editor
            {
                IsEnabled = false,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand,
                Margin = new Thickness(16, 16),
                Text = GetLogText(),
                BackgroundColor = (Color) Application.Current.Resources["ddWhite"],
            };

            // The editor sits inside this ScrollView so the toolbar's start and end buttons have
            // something to scroll.
            _scrollView = new ScrollView()
            {
                VerticalOptions = LayoutOptions.FillAndExpand,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Content = Editor
            };


            Content = _scrollView;
        }

        /// <summary>
        /// By default the shared message is just the log text; LogViewPage overrides this to add a
        /// header.
        /// </summary>
        protected virtual string GetMailMessage()
        {
            return GetLogText();
        }
    }

    public class PerformanceLogViewPage : LogViewPageBase
    {
        protected override void CreateToolbar()
        {
            base.CreateToolbar();
            ToolbarItems.Add(new ToolbarItem("Clear", "", ClearLog));

        }

        /// <summary>
        /// Clears the logger's stored data and the displayed text together, so the view matches the
        /// now-empty log.
        /// </summary>
        private void ClearLog()
        {
            PerformanceLogger.Default.Clear();
            Editor.Text = string.Empty;
        }

        protected override void OnAppearing()
        {
            // base.OnAppearing has already filled the editor from GetLogText, so this call runs
            // after the text was captured.
            base.OnAppearing();
            PerformanceLogger.Default.LogDetails(true);
        }

        protected override string GetLogText()
        {
            // Writes the logger's details into an in-memory writer and returns them as one string.
            using (var stringWriter = new System.IO.StringWriter())
            {
                PerformanceLogger.Default.WriteDetailsTo(stringWriter, true);
                return stringWriter.ToString();
            }
        }

        protected override string GetMailSubject()
        {
            return "Current performance log from Developer View_" + DateTime.UtcNow;
        }
    }


    public class LogViewPage : LogViewPageBase
    {
        private readonly string _deviceModel;
        private readonly string _systemVersion;
        private readonly string _appVersion;
        private readonly string _backend;

        /// <summary>
        /// The four values are kept only to build the header of the shared message.
        /// </summary>
        public LogViewPage(string deviceModel, string systemVersion, string appVersion, string backend)
        {
            _deviceModel = deviceModel;
            _systemVersion = systemVersion;
            _appVersion = appVersion;
            _backend = backend;
        }

        protected override string GetLogText()
        {
            string logFilePath = Logger.Instance.LogFilePath;
            // Reads the logger's current log file again each time the page appears.
            return FileUtils.ReadAllTextFromLocked(logFilePath);
        }

        protected override string GetMailSubject()
        {
            return "Current Log from Developer View_" + DateTime.UtcNow;
        }

        protected override string GetMailMessage()
        {
            // Builds four labelled lines, one per constructor value and each ending in a newline,
            // then appends the log text from the base implementation.
            return "Device model: " + _deviceModel + "\nSystem version: "+ _systemVersion+"\nApp version: "  + _appVersion+"\nBackend: " + _backend+"\n" + base.GetMailMessage();
        }
    }
}
