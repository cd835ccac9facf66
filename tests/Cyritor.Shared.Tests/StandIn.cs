/*
 * Starts a local server on a port the OS picks and builds api and auth clients against it. A
 * StandIn is used once per test through await using. The clients are created on demand, and each
 * one gets its own storage folder unless a storage is passed in. Disposal stops the server and
 * then deletes AppPath with everything the clients wrote below it.
 */
using System;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;
using Cyritor.Shared.Interfaces.Wrapper;
using Cyritor.Shared.Services;
using Cyritor.Shared.Wrapper;
using CyritorExample;
using CyritorServer;
using Microsoft.AspNetCore.Builder;

namespace Cyritor.Shared.Tests
{
    /// <summary>
    /// The stand-in server on a free port of 127.0.0.1, and clients joined to it as the example
    /// joins them. Clients of one server share one AppPath, so they share the remembered token.
    /// </summary>
    internal sealed class StandIn : IAsyncDisposable
    {
        /// <summary>
        /// Accounts and the project the tests expect the server to know from the start; the second
        /// account signs in with an extra code.
        /// </summary>
        public const string AnnaMail = "anna@example.com";
        public const string AnnaPassword = "Anna-Pass-1";
        public const string BenMail = "ben@example.com";
        public const string BenPassword = "Ben-Pass-2";
        public const string BenCode = "424242";
        public const string ProjectId = "p1";

        private readonly WebApplication m_app;

        private StandIn(WebApplication app)
        {
            m_app = app;
            // The port was requested as 0, so the address actually bound is read back from Urls
            // once the app has started.
            Url = app.Urls.First();
        }

        public string Url { get; }

        /// <summary>
        /// Each instance gets a new folder, so tests running in parallel do not share files or
        /// tokens.
        /// </summary>
        public string AppPath { get; } = Path.Combine(Path.GetTempPath(), "cyritor-tests", Guid.NewGuid().ToString("N"));

        public static async Task<StandIn> StartAsync()
        {
            // Port 0 makes the OS choose a free port, which avoids clashes between servers started
            // in parallel.
            var app = StandInServer.Build(new[] { "--urls", "http://127.0.0.1:0" });
            await app.StartAsync();
            return new StandIn(app);
        }

        public Client NewClient(IDateTimeWrapper clock = null, FileStorageService storage = null, HttpClient httpClient = null, string url = null)
        {
            // url lets a client point at another address while still writing under this AppPath.
            var setting = new ClientSetting(url ?? Url, AppPath);
            // Each call creates a new random storage folder below AppPath, so two clients share
            // storage only when the same instance is passed to both.
            var files = storage ?? new FileStorageService(Path.Combine(AppPath, "storage", Guid.NewGuid().ToString("N")));
            var api = new BaseApiService(setting, files, httpClient);
            var auth = new BaseAuthService(api, setting, setting, new FileWrapper(), new MessagePackSerializerWrapper(), clock ?? new DateTimeWrapper());
            return new Client(api, auth, files, Path.Combine(AppPath, setting.CacheFolder, "token"));
        }

        /// <summary>
        /// A client signed in as Anna, with the project opened when asked.
        /// </summary>
        public async Task<Client> SignedInAsync(bool openProject = false, FileStorageService storage = null, HttpClient httpClient = null)
        {
            var client = NewClient(storage: storage, httpClient: httpClient);
            await client.Auth.LoginAsync(AnnaMail, AnnaPassword, false);
            if (openProject)
            {
                await client.Api.LoginProjectAsync(ProjectId);
            }

            return client;
        }

        public async ValueTask DisposeAsync()
        {
            // The server is stopped before its folder is removed; deletion is recursive, and the
            // folder is skipped when it was never created.
            await m_app.DisposeAsync();
            if (Directory.Exists(AppPath))
            {
                Directory.Delete(AppPath, true);
            }
        }
    }

    /// <summary>
    /// Bundles what NewClient builds so a test can reach the api, auth service, storage and token
    /// path of one client.
    /// </summary>
    internal sealed record Client(BaseApiService Api, BaseAuthService Auth, FileStorageService Storage, string TokenFile);
}
