/*
 * Shows one of five web documents in a web view, chosen by the menu identifier passed to the
 * constructor. Each case sets a German page title and combines the platform base URL from the
 * dependency service with a fixed file name; the result becomes both the view's source and the
 * stored path. Any later navigation whose URL does not contain that path is cancelled in the view
 * and opened by the system instead.
 */
using System;
using RENLAVO.Xam.BaseUI.WebViewPopup;
using IO.Swagger.Api;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using IO.Swagger.Model;
using Json = Newtonsoft.Json;
using RENLAVO.Xam.BaseUI.CustomContentPages;
using System.IO;

namespace de.bravavex.vellania.dd.SharedUI.More.Information
{
    public partial class About : BaseContentPage
    {
        /// <summary>
        /// Base URL plus file name of the shown document; Browser_Navigating compares each
        /// navigation URL against it.
        /// </summary>
        string path;

        public About(SettingsMenuIdentifier showPage)
        {
            InitializeComponent();
                      
            BaseUrlWebView browser = new BaseUrlWebView();
            if (showPage == SettingsMenuIdentifier.PRIVACYPOLICY)
            {
                Title = "Datenschutzrichtlinie";
                browser.Source = path = Path.Combine(DependencyService.Get<IBaseUrl>().Get(), AboutPageResourcePaths.PrivacyPolicy);
            }
            else if (showPage == SettingsMenuIdentifier.TERMOFUSE)
            {
                Title = "Nutzungsbedingungen";
                browser.Source = path = Path.Combine(DependencyService.Get<IBaseUrl>().Get(), AboutPageResourcePaths.TermsOfUse);
            }
            else if (showPage == SettingsMenuIdentifier.REGISTERTERMSOFUSE)
            {
                Title = "Registrierungsbedingungen";
                browser.Source = path = Path.Combine(DependencyService.Get<IBaseUrl>().Get(), AboutPageResourcePaths.RegisterTerms);
            }
            else if (showPage == SettingsMenuIdentifier.OPENSOURCELICENCE)
            {
                Title = "Open-Source-Lizenzen";
                browser.Source = path = Path.Combine(DependencyService.Get<IBaseUrl>().Get(), AboutPageResourcePaths.OpenSourceLicences);
            }                      
            else
            {
                // Any identifier not matched above falls back to the imprint page.
                Title = "Impressum";
                browser.Source = path = Path.Combine(DependencyService.Get<IBaseUrl>().Get(), AboutPageResourcePaths.Imprint);
            }
            Content = browser;
            
            // For requests not loaded from base-url
            browser.Navigating += Browser_Navigating;

        }

        void Browser_Navigating(object sender, WebNavigatingEventArgs e)
        {
            // This is a substring test, so anchors or query strings appended to the document's own
            // URL stay inside the view.
            if (e.Url.Contains(path))
                return;
            e.Cancel = true;
            Device.OpenUri(new Uri(e.Url));
        }

        /// <summary>
        /// File names relative to the base URL; the setters are public and static, so a change
        /// applies to every About page created afterwards.
        /// </summary>
        public class AboutPageResourcePaths
        {
            public static string PrivacyPolicy { get; set; } = "daten.html";
            public static string RegisterTerms { get; set; } = "register_terms.html";
            public static string TermsOfUse { get; set; } = "agb.html";
            public static string OpenSourceLicences { get; set; } = "lizenzen.html";
            public static string Imprint { get; set; } = "information.html";
        }
    }
}
