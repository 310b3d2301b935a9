// Stand-in for the phone's browser and for Android handing an address to the app that claims it.
// An activity started with ACTION_VIEW on an http(s) address opens the page above the app on the
// text screen: its text, its form's fields as entries and its buttons. A button posts the form as
// a browser does and follows redirects; a redirect to a scheme that one of the app's activities
// claims in an [IntentFilter] goes to that activity's OnNewIntent and closes the browser (with no
// such activity running, the intent is recorded in Application.StartedActivities). `back` closes it.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using Intent = Android.Content.Intent;

namespace Xamarin.Forms.Platform.Android
{
    public static class Browser
    {
        private static readonly HttpClient Http = new HttpClient(new HttpClientHandler { AllowAutoRedirect = false });
        private const RegexOptions Html = RegexOptions.Singleline | RegexOptions.IgnoreCase;

        /// <summary>The page the browser shows; null while it is closed.</summary>
        public static ContentPage Page { get; private set; }

        /// <summary>Opens the browser if the intent views a web address; false if it does not.</summary>
        public static bool Open(Intent intent)
        {
            var address = intent.Data?.ToString();
            if (intent.Action != Intent.ActionView || address == null || !Regex.IsMatch(address, "^https?://")) return false;
            Go(() => Http.GetAsync(address), new Uri(address));
            return true;
        }

        public static void Close() => Page = null;

        private static async void Go(Func<Task<HttpResponseMessage>> send, Uri address)
        {
            try
            {
                while (true)
                {
                    using var response = await send();
                    var location = response.Headers.Location;
                    if (location == null)
                    {
                        var html = await response.Content.ReadAsStringAsync();
                        var shown = address;
                        await MainLoop.InvokeAsync(() => Page = Show(shown, html));
                        return;
                    }
                    address = location.IsAbsoluteUri ? location : new Uri(address, location);
                    if (address.Scheme != Uri.UriSchemeHttp && address.Scheme != Uri.UriSchemeHttps)
                    {
                        var target = location.IsAbsoluteUri ? location.OriginalString : address.ToString();
                        await MainLoop.InvokeAsync(() => HandOn(target));
                        return;
                    }
                    var next = address;
                    send = () => Http.GetAsync(next);
                }
            }
            catch (Exception e)
            {
                Screen.Current.Note("browser: " + e.Message);
            }
        }

        private static void HandOn(string address)
        {
            Close();
            var intent = new Intent(Intent.ActionView, global::Android.Net.Uri.Parse(address));
            var scheme = address.Substring(0, address.IndexOf(':'));
            global::Android.App.Activity.HandOn(intent, a => a.GetType()
                .GetCustomAttributes(typeof(global::Android.App.IntentFilterAttribute), true)
                .Cast<global::Android.App.IntentFilterAttribute>().Any(filter => filter.DataScheme == scheme));
        }

        private static ContentPage Show(Uri address, string html)
        {
            var form = Regex.Match(html, "<form([^>]*)>(.*?)</form>", Html);
            var title = Regex.Match(html, "<title>(.*?)</title>", Html).Groups[1].Value;
            var text = Regex.Replace(html.Replace(form.Value, " "), "<head.*?</head>|<[^>]*>", " ", Html);
            var body = new StackLayout();
            body.Children.Add(new Label { Text = address.GetLeftPart(UriPartial.Path) });
            body.Children.Add(new Label { Text = Regex.Replace(WebUtility.HtmlDecode(text), @"\s+", " ").Trim() });
            var hidden = new List<KeyValuePair<string, string>>();
            var fields = new List<(string Name, Entry Entry)>();
            foreach (Match input in Regex.Matches(form.Groups[2].Value, "<input([^>]*)>", Html))
            {
                var name = Attribute(input.Value, "name");
                var type = Attribute(input.Value, "type");
                if (type == "hidden") hidden.Add(new KeyValuePair<string, string>(name, Attribute(input.Value, "value")));
                else
                {
                    var entry = new Entry { Placeholder = name, IsPassword = type == "password", Text = Attribute(input.Value, "value") };
                    fields.Add((name, entry));
                    body.Children.Add(entry);
                }
            }
            foreach (Match button in Regex.Matches(form.Groups[2].Value, "<button([^>]*)>(.*?)</button>", Html))
            {
                var pressed = new KeyValuePair<string, string>(Attribute(button.Groups[1].Value, "name"), Attribute(button.Groups[1].Value, "value"));
                var send = new Button { Text = WebUtility.HtmlDecode(button.Groups[2].Value) };
                send.Clicked += (sender, e) =>
                {
                    var values = hidden.Concat(fields.Select(f => new KeyValuePair<string, string>(f.Name, f.Entry.Text ?? ""))).Append(pressed).ToList();
                    var action = new Uri(address, Attribute(form.Groups[1].Value, "action") ?? "");
                    Go(() => Http.PostAsync(action, new FormUrlEncodedContent(values)), action);
                };
                body.Children.Add(send);
            }
            return new ContentPage { Title = "browser: " + WebUtility.HtmlDecode(title), Content = body };
        }

        private static string Attribute(string tag, string name)
        {
            var value = Regex.Match(tag, "\\s" + name + "=\"([^\"]*)\"", Html);
            return value.Success ? WebUtility.HtmlDecode(value.Groups[1].Value) : null;
        }
    }
}
