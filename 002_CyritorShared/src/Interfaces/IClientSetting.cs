/*
 * Client URLs and cache location. Only the webclient URL and the two cache-version values are
 * settable.
 */
namespace Cyritor.Shared.Interfaces
{
    public interface IClientSetting
    {
        string ApiUrl { get; }

        string SyncUrl { get; }

        string WebclientUrl { get; set; }

        string CacheFolder { get; }

        string CacheVersion { get; set; }

        string CacheVersionFileName { get; set; }
    }
}
