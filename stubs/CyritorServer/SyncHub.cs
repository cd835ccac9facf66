// Stand-in Cyritor server, not the real service: the sync hub. A connection joins the groups of
// what it watches; StandInServer sends the changes of the store to those groups.
using Cyritor.Shared.Interfaces;
using Microsoft.AspNetCore.SignalR;

namespace CyritorServer
{
    public class SyncHub : Hub, ISyncHubReceiveFromClient
    {
        public static string ProjectGroup(string projectId) => "project:" + projectId;

        public static string InboxGroup(string inboxId) => "inbox:" + inboxId;

        /// <summary>
        /// The watchers of changes to the user.
        /// </summary>
        public static string UserGroup(string userId) => "user:" + userId;

        /// <summary>
        /// Every connection of the user, watching or not.
        /// </summary>
        public static string ConnectionsGroup(string userId) => "connections:" + userId;

        private string UserId => (string)Context.Items[nameof(Session.UserId)];

        public override async Task OnConnectedAsync()
        {
            Context.Items[nameof(Session.UserId)] = ((Session)Context.GetHttpContext().Items[nameof(Session)]).UserId;
            await Groups.AddToGroupAsync(Context.ConnectionId, ConnectionsGroup(UserId));
        }

        public Task WatchProjectAsync(string id) => Groups.AddToGroupAsync(Context.ConnectionId, ProjectGroup(id));

        public Task WatchInboxAsync(string id) => Groups.AddToGroupAsync(Context.ConnectionId, InboxGroup(id));

        public Task WatchCurrentUserAsync() => Groups.AddToGroupAsync(Context.ConnectionId, UserGroup(UserId));

        public Task StopWatchingProjectAsync(string id) => Groups.RemoveFromGroupAsync(Context.ConnectionId, ProjectGroup(id));

        public Task StopWatchingInboxAsync(string id) => Groups.RemoveFromGroupAsync(Context.ConnectionId, InboxGroup(id));

        public Task StopWatchingCurrentUserAsync() => Groups.RemoveFromGroupAsync(Context.ConnectionId, UserGroup(UserId));
    }
}
