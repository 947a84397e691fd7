using System.Text.RegularExpressions;
using Host;
using Microsoft.AspNetCore.Builder;
using Xunit;

// MAUI's state is process-wide: the tests run one at a time, one phone at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace CALMEDOR.Tests
{
    /// <summary>
    /// One server stand-in for the whole run (the app reads its address once), on a data folder
    /// that each test fills with the answers it needs; and a phone started on the app for each test.
    /// </summary>
    public sealed class AppRun : IDisposable
    {
        static readonly string DataFolder = Path.Combine(Path.GetTempPath(), "calmedor-tests-" + Environment.ProcessId);
        static readonly WebApplication Server = StartServer();

        static WebApplication StartServer()
        {
            var server = ApiServer.Server.Create(DataFolder, "http://127.0.0.1:0");
            server.StartAsync().GetAwaiter().GetResult();
            Environment.SetEnvironmentVariable("CALMEDOR_API_URL", server.Urls.First() + "/api/");
            return server;
        }

        public Phone Phone { get; private set; }

        /// <summary>Empties the data folder and the request log, then writes the answers given.</summary>
        public AppRun(params (string endPoint, string json)[] answers)
        {
            _ = Server;
            for (var tries = 0; Directory.Exists(DataFolder); tries++)   // the previous phone's last requests may still be writing the log
                try { Directory.Delete(DataFolder, true); }
                catch (IOException) when (tries < 20) { Thread.Sleep(100); }
            Directory.CreateDirectory(DataFolder);
            Answer(("Account/GetSystemOutageStatus", "{\"Status\":false}"));
            Answer(answers);
        }

        /// <summary>Writes the server's answer for each "Controller/Action".</summary>
        public void Answer(params (string endPoint, string json)[] answers)
        {
            foreach (var (endPoint, json) in answers)
            {
                var file = Path.Combine(DataFolder, endPoint + ".json");
                Directory.CreateDirectory(Path.GetDirectoryName(file));
                File.WriteAllText(file, json);
            }
        }

        /// <summary>A ResponseModel as the server sends it.</summary>
        public static string Ok(string data, int resultCode = 0, string message = "") =>
            "{\"Status\":true,\"Message\":\"" + message + "\",\"ResultCode\":" + resultCode + ",\"Data\":" + data + "}";

        /// <summary>Starts the app on the phone, logged in or not, and returns what it showed.</summary>
        public string Start(bool loggedIn)
        {
            Answer(("Account/GetSessVars", Ok("{\"SessionID\":\"S1\",\"IsLoggedIn\":" + (loggedIn ? "true" : "false") + ",\"SiteUserID\":7,\"NFLWeek\":3}")));
            Phone = Phone.Start();
            return Phone.Startup + Phone.Run("wait 1500");
        }

        public string Run(string command) => Phone.Run(command);

        /// <summary>The requests the app sent, one line each: "POST /api/Controller/Action body".</summary>
        public string[] Requests()
        {
            var log = Path.Combine(DataFolder, "requests.log");
            return File.Exists(log) ? File.ReadAllLines(log) : Array.Empty<string>();
        }

        /// <summary>The body of the last request to "Controller/Action", or null.</summary>
        public string LastRequest(string endPoint) =>
            Requests().LastOrDefault(l => l.StartsWith("POST /api/" + endPoint + " ", StringComparison.OrdinalIgnoreCase))?.Substring(("POST /api/" + endPoint + " ").Length);

        public void Dispose() => Phone?.Dispose();
    }
}
