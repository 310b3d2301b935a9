using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using System.Text.Json;
using System.Net.Sockets;
using System.Threading;
using System.Threading.Tasks;
using RENLAVO.PlatformComponents;
using RENLAVO.PlatformComponents.Authentication;
using RENLAVO.PlatformComponents.RestEventQueueing;
using RENLAVO.PlatformComponents.Service.Legal;
using RENLAVO.PlatformComponents.Service.Person;
using Xunit;

namespace Tests
{
    /// <summary>
    /// stubs/Backend started once on a free loopback port, with the platform components pointed
    /// at it as the app's start does.
    /// </summary>
    public static class Server
    {
        public const string Password = "Geheim-123";

        private static readonly Lazy<string> Started = new Lazy<string>(Start);

        /// <summary>Each test run keeps the app's settings and preferences in a folder of its own.</summary>
        [System.Runtime.CompilerServices.ModuleInitializer]
        internal static void UseFreshDataFolder()
        {
            Environment.SetEnvironmentVariable("DORFFUNK_DATA", Path.Combine(Path.GetTempPath(), "dorffunk-tests-" + Guid.NewGuid().ToString("N")));
        }

        public static string BaseUrl => Started.Value;

        /// <summary>The platform components' configuration pointing at the started server.</summary>
        public static PlatformComponentsInitializer.Configuration Configuration { get; private set; }

        /// <summary>
        /// Signs up a new account and creates its person, as the app's onboarding does; returns
        /// the email.
        /// </summary>
        public static async Task<string> SignUpAsync(string homeArea = "c0a80001-0000-4000-8000-000000000011", string firstName = "Anna")
        {
            _ = BaseUrl;
            // The previous person's queued requests go out under their own sign-in first.
            for (var i = 0; i < 100 && EventQueue.Instance.Count > 0; i++) await Task.Delay(100);
            var email = "p" + Guid.NewGuid().ToString("N") + "@example.org";
            Assert.True(AuthManager.Instance.RegisterAndLoginEmailPassword(email, Password, null));
            // Sent again if a handler of the previous person's sign-in still ran in between (the
            // server answers the same person for the same account).
            for (var i = 0; i < 5 && (i == 0 || !AuthManager.Instance.IsLoggedIn); i++)
            {
                if (i > 0) await Task.Delay(200);
                await PersonService.Instance.SendCreatePersonRequestAsync(firstName, "Muster", email, homeArea);
            }
            Assert.True(AuthManager.Instance.IsLoggedIn);
            // As a sign-in through the app, which chooses or reads the areas around the home.
            DorfFunkShared.LocalSettings.IsUpdatedToTenantConcept = true;
            return email;
        }

        /// <summary>The person signed in accepts the platform's required legal texts, as onboarding ends.</summary>
        public static Task AcceptLegalTextsAsync() => LegalService.Instance.AcceptLegalTextsAsync(
            new IO.Swagger.Model.ClientLegalTextAcceptRequest(new System.Collections.Generic.List<string> { "dorffunk-terms-of-use", "dorffunk-data-privacy" }));

        /// <summary>Gets the path from the server as the person signed in (in the test process, unless another token is given).</summary>
        public static async Task<string> GetAsync(string path, string token = null)
        {
            using var http = new HttpClient();
            http.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Bearer", token ?? AuthManager.AccessToken);
            return await http.GetStringAsync(BaseUrl + path);
        }

        /// <summary>Posts the body as JSON to the server as the person signed in in the test process.</summary>
        public static async Task<JsonElement> PostAsync(string path, object body)
        {
            using var http = new HttpClient();
            http.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Bearer", AuthManager.AccessToken);
            var answer = await http.PostAsync(BaseUrl + path, new StringContent(JsonSerializer.Serialize(body), Encoding.UTF8, "application/json"));
            return JsonDocument.Parse(await answer.EnsureSuccessStatusCode().Content.ReadAsStringAsync()).RootElement;
        }

        /// <summary>Creates a group in Eppenbrunn, visible to anyone, as the person signed in in the test process; gives its id.</summary>
        public static async Task<string> CreateGroupAsync(string name, string accessibility) =>
            (await PostAsync("/grapevine/event/groupCreateRequest", new
            {
                name, shortName = name.Substring(0, 2).ToUpperInvariant(), groupAccessibility = accessibility,
                groupContentVisibility = "ANYONE", groupVisibility = "ANYONE", mainGeoAreaId = "c0a80001-0000-4000-8000-000000000011"
            })).GetProperty("createdGroup").GetProperty("id").GetString();

        /// <summary>Waits up to the given seconds (ten by default) until the condition holds, then asserts it.</summary>
        public static async Task Eventually(Func<Task<bool>> condition, int seconds = 10)
        {
            for (var i = 0; i < seconds * 10 && !await condition(); i++) await Task.Delay(100);
            Assert.True(await condition());
        }

        private static int FreePort()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            var port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }

        private static string Start()
        {
            var configuration = new DirectoryInfo(Path.TrimEndingDirectorySeparator(AppContext.BaseDirectory)).Parent.Name;
            var root = Path.GetFullPath(Path.Combine(AppContext.BaseDirectory, "../../../.."));
            var dll = Path.Combine(root, "stubs/Backend/bin", configuration, "net10.0/Backend.dll");
            var cert = Path.Combine(root, ".cert/backend.pfx");
            if (!File.Exists(cert))
            {
                throw new InvalidOperationException("No certificate for the sign-in's https: run `bash stubs/Backend/make-cert.sh .cert` and set SSL_CERT_FILE=.cert/trust.pem (README)");
            }

            var port = FreePort();
            var httpsPort = FreePort();
            var process = Process.Start(new ProcessStartInfo("dotnet", $"\"{dll}\" --port {port} --https-port {httpsPort} --cert \"{cert}\"")
            {
                UseShellExecute = false,
                RedirectStandardOutput = true,
                RedirectStandardError = true
            });
            var output = new System.Text.StringBuilder();
            process.OutputDataReceived += (s, e) => { lock (output) output.AppendLine(e.Data); };
            process.ErrorDataReceived += (s, e) => { lock (output) output.AppendLine(e.Data); };
            process.BeginOutputReadLine();
            process.BeginErrorReadLine();
            AppDomain.CurrentDomain.ProcessExit += (s, e) => process.Kill(true);

            var baseUrl = $"http://127.0.0.1:{port}";
            using (var http = new HttpClient())
            {
                for (var i = 0; ; i++)
                {
                    try
                    {
                        http.GetAsync(baseUrl + "/legal").Result.Dispose();
                        break;
                    }
                    catch (AggregateException) when (i < 200 && !process.HasExited)
                    {
                        Thread.Sleep(100);
                    }
                    catch (AggregateException e)
                    {
                        throw new InvalidOperationException("stubs/Backend did not start: " + output, e);
                    }
                }
            }

            Configuration = new PlatformComponentsInitializer.Configuration
            {
                // Ending in '/', as the app's MainActivity writes it (PersonService appends "person/picture").
                BaseUrl = baseUrl + "/",
                AppVariantId = "de.welverel.vellania.dd.dorffunk",
                Auth0BaseUrl = "127.0.0.1:" + httpsPort,
                Auth0ClientId = "dorffunk",
                Auth0DbConnectionName = "Username-Password-Authentication",
                Auth0Audience = baseUrl
            };
            new PlatformComponentsInitializer(Configuration).Init();
            return baseUrl;
        }
    }
}
