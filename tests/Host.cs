using System;
using System.Diagnostics;
using System.IO;
using System.Text;
using System.Threading.Tasks;

namespace Tests
{
    /// <summary>
    /// The host run as the start command runs it, in a process of its own against the tests'
    /// server, with a data folder of its own: the app's start sets up the platform for good,
    /// which the other tests' phone must not share. A test reads its text screen and types.
    /// </summary>
    public sealed class Host : IDisposable
    {
        private readonly StringBuilder _screen = new StringBuilder();
        private readonly Process _process;
        private int _seen;

        /// <param name="path">the server address's path, for the app (as "dev/" for the dev address)</param>
        /// <param name="data">the app's data folder, to start it again as it was left (a new one by default)</param>
        public Host(string path = "", string data = null)
        {
            var baseUrl = Server.BaseUrl + "/";
            var configuration = new DirectoryInfo(Path.TrimEndingDirectorySeparator(AppContext.BaseDirectory)).Parent.Name;
            var root = Path.GetFullPath(Path.Combine(AppContext.BaseDirectory, "../../../.."));
            var start = new ProcessStartInfo("dotnet", $"\"{Path.Combine(root, "host/bin", configuration, "net10.0/host.dll")}\"")
            {
                UseShellExecute = false,
                RedirectStandardInput = true,
                RedirectStandardOutput = true,
                RedirectStandardError = true
            };
            start.Environment["DORFFUNK_BASE_URL"] = baseUrl + path;
            start.Environment["DORFFUNK_AUTH0_BASE_URL"] = Server.Configuration.Auth0BaseUrl;
            start.Environment["DORFFUNK_AUTH0_AUDIENCE"] = baseUrl;
            start.Environment["DORFFUNK_DATA"] = data ?? NewDataFolder();
            _process = Process.Start(start);
            _process.OutputDataReceived += (sender, e) => { lock (_screen) _screen.AppendLine(e.Data); };
            _process.BeginOutputReadLine();
            _process.BeginErrorReadLine();
        }

        public static string NewDataFolder() => Path.Combine(Path.GetTempPath(), "dorffunk-host-" + Guid.NewGuid().ToString("N"));

        /// <summary>The number of the line holding the text, once it is printed after what was seen before.</summary>
        public Task<string> Line(string text) => Find(text, false);

        /// <summary>
        /// As Line, but once the screen has settled (lists load their rows after the page shows,
        /// and the lines below move): the number the text holds on the last screen printed.
        /// </summary>
        private async Task<string> Find(string text, bool settle)
        {
            for (var i = 0; i < 300; i++)
            {
                int at;
                lock (_screen) at = _screen.ToString().IndexOf(text, _seen, StringComparison.Ordinal);
                if (at >= 0)
                {
                    for (var quiet = 0; settle && quiet < 20; quiet++)
                    {
                        int length;
                        lock (_screen) length = _screen.Length;
                        await Task.Delay(300);
                        lock (_screen) if (_screen.Length == length) break;
                    }
                    lock (_screen)
                    {
                        var shown = _screen.ToString();
                        _seen = at;
                        at = settle ? shown.LastIndexOf(text, StringComparison.Ordinal) : at;
                        var lineStart = shown.LastIndexOf('\n', at) + 1;
                        var dot = shown.IndexOf('.', lineStart);
                        return dot > lineStart && dot < at ? shown.Substring(lineStart, dot - lineStart) : "";
                    }
                }
                await Task.Delay(100);
            }
            lock (_screen) throw new Xunit.Sdk.XunitException($"'{text}' is not on the screen:\n{_screen}");
        }

        /// <summary>Types a line, as a person does at the terminal.</summary>
        public void Type(string line) => _process.StandardInput.WriteLine(line);

        /// <summary>Taps the line holding the text.</summary>
        public async Task Tap(string text) => Type("tap " + await Find(text, true));

        /// <summary>Types the value into the entry on the line holding the text.</summary>
        public async Task Type(string text, string value) => Type("type " + await Find(text, true) + " " + value);

        /// <summary>
        /// From the start, a person with an account (by default a new one) goes through the
        /// onboarding and signs in through the hosted login to the feed, and agrees to the legal texts
        /// (unless told not to).
        /// </summary>
        public async Task<string> SignInAsync(string email = null, bool agree = true)
        {
            email ??= await Server.SignUpAsync();
            await Line("=== (CheckVersionPage) ===");
            await Line("=== (OnboardingContentPage) ===");
            await Tap("[button] Los geht's!");
            await LogInAsync(email);
            await Line("[tab] Feed *");
            if (agree) await AgreeToLegalTextsAsync();
            return email;
        }

        /// <summary>From the sign-in page, the person logs in with their account in the hosted login.</summary>
        public async Task LogInAsync(string email)
        {
            await Tap("[button] Anmelden / Registrieren");
            await Type("[entry email]", email);
            await Type("[entry password]", Server.Password);
            await Tap("[button] Log in");
        }

        /// <summary>The person agrees to the legal texts the tabs ask for once they are shown.</summary>
        public async Task AgreeToLegalTextsAsync()
        {
            await Line("=== (UpdatedLegalTextsPopupPage) ===");
            await Tap("[tap] Zustimmen");
            await Line("=== alert: Bedingungen zustimmen ===");
            Type("Zustimmen");
        }

        public void Dispose()
        {
            _process.Kill(true);
            _process.Dispose();
        }
    }
}
