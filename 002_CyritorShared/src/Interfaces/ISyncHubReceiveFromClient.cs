/*
 * Subscription calls in start/stop pairs. Projects and inboxes are watched by string id, and the
 * current user is watched without one. Each watch call has a matching stop call.
 */
using System.Threading.Tasks;

namespace Cyritor.Shared.Interfaces
{
    public interface ISyncHubReceiveFromClient
    {
        Task WatchProjectAsync(string id);

        Task WatchInboxAsync(string id);

        Task WatchCurrentUserAsync();

        Task StopWatchingProjectAsync(string id);

        Task StopWatchingInboxAsync(string id);

        Task StopWatchingCurrentUserAsync();
    }
}
