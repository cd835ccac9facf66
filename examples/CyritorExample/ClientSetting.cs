/*
 * Derives the client's addresses from one server address: the API under "/api", sync at the server
 * address as given, and a fixed cache folder name.
 */
using Cyritor.Shared.Interfaces;

namespace CyritorExample
{
    /// <summary>
    /// The caller's settings: the server's address and the cache folder under AppPath.
    /// </summary>
    public class ClientSetting : IClientSetting, IClientConfiguration
    {
        public ClientSetting(string serverUrl, string appPath)
        {
            // Trailing slashes are trimmed first, so "host/" and "host" both give "host/api";
            // SyncUrl keeps any slash.
            ApiUrl = serverUrl.TrimEnd('/') + "/api";
            SyncUrl = serverUrl;
            AppPath = appPath;
        }

        public string ApiUrl { get; }

        public string SyncUrl { get; }

        public string WebclientUrl { get; set; }

        public string CacheFolder => "cache";

        public string CacheVersion { get; set; }

        public string CacheVersionFileName { get; set; }

        public string AppPath { get; }
    }
}
