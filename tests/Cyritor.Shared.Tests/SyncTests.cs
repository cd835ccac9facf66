/*
 * Checks the real-time side of BaseApiService. It covers change summaries for a watched project,
 * membership and user-change notices for the signed-in user, rejection of the hub connection for
 * an unknown token, and the connection-loss probe when the host cannot be resolved. Received
 * queues each hub message on a channel, so a test can await messages in order with a timeout or
 * assert that none arrives within half a second. ProbedApiService counts OnConnectionLostAsync
 * calls, so the test can check that a loss is reported only once.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Threading;
using System.Threading.Channels;
using System.Threading.Tasks;
using Cyritor.Shared.Auth;
using Cyritor.Shared.Issues;
using Cyritor.Shared.PersistDto;
using Cyritor.Shared.Services;
using Cyritor.Shared.Sync;
using CyritorExample;
using Xunit;
using static Cyritor.Shared.Tests.DataTests;
using static Cyritor.Shared.Tests.StandIn;

namespace Cyritor.Shared.Tests
{
    public class SyncTests
    {
        private class ProbedApiService : BaseApiService
        {
            /// <summary>
            /// Uses the temp folder as app path and no file storage, so only network calls are
            /// exercised; overriding the loss callback lets the test count reports.
            /// </summary>
            public ProbedApiService(string url) : base(new ClientSetting(url, Path.GetTempPath()), null)
            {
            }

            public int LostCount { get; private set; }

            protected override Task OnConnectionLostAsync()
            {
                LostCount++;
                return Task.CompletedTask;
            }
        }

        /// <summary>
        /// What the hub sends to one handler, in order.
        /// </summary>
        private class Received<T>
        {
            /// <summary>
            /// Unbounded, so writing from the hub callback never waits for the test to read.
            /// </summary>
            private readonly Channel<T> m_channel = Channel.CreateUnbounded<T>();

            public Task Handle(T value) => m_channel.Writer.WriteAsync(value).AsTask();

            public async Task<T> NextAsync()
            {
                // Ten seconds bounds the wait; a message that never comes ends the test with
                // OperationCanceledException instead of hanging it.
                using var timeout = new CancellationTokenSource(TimeSpan.FromSeconds(10));
                return await m_channel.Reader.ReadAsync(timeout.Token);
            }

            public async Task AssertNoneAsync()
            {
                // Half a second is the grace period for a late message; after it, an empty channel
                // counts as nothing received.
                await Task.Delay(500);
                Assert.False(m_channel.Reader.TryRead(out _));
            }
        }

        [Fact]
        public async Task WatchedProject_BringsChangeSummaries_UntilStoppedOrUnsubscribed()
        {
            await using var standIn = await StartAsync();
            var api = (await standIn.SignedInAsync(openProject: true)).Api;
            var summaries = new Received<ProjectSyncLogSummaryDto>();
            await api.WatchProjectAsync(ProjectId);
            api.SubscribeProjectChangedSummaryHandler(summaries.Handle);

            var issue = await api.PostAsync<PersistIssueDto, IssueDto>(NewIssue("Riss"), default);
            // Each change brings one summary with a single entry that lists the id under added,
            // updated or deleted.
            var added = await summaries.NextAsync();
            Assert.Equal((ProjectId, issue.Id), (added.ProjectId, Assert.Single(Assert.Single(added.DataSummaryEntries).AddedIds)));
            await api.PutAsync<PersistIssueDto, IssueDto>(new PersistIssueDto { Id = issue.Id, Title = Set("Riss EG") }, default);
            Assert.Equal(issue.Id, Assert.Single(Assert.Single((await summaries.NextAsync()).DataSummaryEntries).UpdatedIds));
            await api.DeleteAsync<IssueDto>(issue.Id, default);
            Assert.Equal(issue.Id, Assert.Single(Assert.Single((await summaries.NextAsync()).DataSummaryEntries).DeletedIds));

            // After stopping, a new issue brings no summary. After watching again but dropping all
            // handlers, none arrives either, so each step alone stops delivery.
            await api.StopWatchingProjectAsync(ProjectId);
            await api.PostAsync<PersistIssueDto, IssueDto>(NewIssue("Fleck"), default);
            await summaries.AssertNoneAsync();

            await api.WatchProjectAsync(ProjectId);
            api.UnsubscribeAllProjectChangedSummaryHandlers();
            await api.PostAsync<PersistIssueDto, IssueDto>(NewIssue("Kratzer"), default);
            await summaries.AssertNoneAsync();
        }

        [Fact]
        public async Task ProjectMembersAndUserChanges_ReachTheUser()
        {
            await using var standIn = await StartAsync();
            // This client changes the project membership, while the second client logs in with its
            // extra code and only listens.
            var admin = (await standIn.SignedInAsync(openProject: true)).Api;
            var ben = standIn.NewClient();
            await ben.Auth.LoginAsync(BenMail, BenPassword, BenCode, false);
            var (added, removed, changed) = (new Received<(string, string)>(), new Received<(string, string)>(), new Received<UserChangedDto>());
            await ben.Api.WatchCurrentUserAsync();
            ben.Api.SubscribeUserAddedToProjectHandler((user, project) => added.Handle((user, project)));
            ben.Api.SubscribeUserRemovedFromProjectHandler((user, project) => removed.Handle((user, project)));
            ben.Api.SubscribeUserChangedHandler(changed.Handle);

            // Replaces the project's collaborator list with exactly the given ids through a put on
            // the project.
            Task<ProjectDto> SetMembersAsync(params string[] userIds) => admin.PutAsync<CreateProjectDto, ProjectDto>(new CreateProjectDto
            {
                Id = ProjectId,
                CollaboratorRoles = Set<IReadOnlyList<CollaboratorRoleMapDto>>(Array.ConvertAll(userIds, id => new CollaboratorRoleMapDto { CollaboratorId = id })),
            }, default);

            // Keeping only u1 drops u2, which the test expects to be the listening user, so a
            // removal and a user-changed notice arrive. Adding u2 back gives an added notice and
            // another changed notice, and a password change gives a third changed notice.
            await SetMembersAsync("u1");
            Assert.Equal(("u2", ProjectId), await removed.NextAsync());
            Assert.Equal("u2", (await changed.NextAsync()).UserId);
            await SetMembersAsync("u1", "u2");
            Assert.Equal(("u2", ProjectId), await added.NextAsync());
            Assert.Equal("u2", (await changed.NextAsync()).UserId);
            await ben.Auth.ChangePasswordAsync(BenPassword, "Ben-Pass-3");
            Assert.Equal("u2", (await changed.NextAsync()).UserId);

            ben.Api.UnsubscribeAllUserAddedToProjectHandlers();
            ben.Api.UnsubscribeAllUserRemovedFromProjectHandlers();
            ben.Api.UnsubscribeAllUserChangedHandlers();
            // With all handlers removed, the same two membership changes reach none of the queues.
            await SetMembersAsync("u1");
            await SetMembersAsync("u1", "u2");
            await Task.WhenAll(added.AssertNoneAsync(), removed.AssertNoneAsync(), changed.AssertNoneAsync());
        }

        [Fact]
        public async Task UnknownToken_CannotConnectTheHub()
        {
            await using var standIn = await StartAsync();
            var api = standIn.NewClient().Api;

            // The hub rejects the unknown bearer when it connects, which surfaces as
            // HttpRequestException.
            api.SetCurrentAuthToken(new AuthUserTokenDto { Bearer = "unknown" });

            await Assert.ThrowsAsync<HttpRequestException>(() => api.WatchProjectAsync(ProjectId));
        }

        [Fact]
        public async Task UnresolvableHost_StartsTheProbe_AndReportsTheLossOnce()
        {
            // The reserved .invalid domain never resolves, so every request fails at name lookup.
            var api = new ProbedApiService("http://cyritor.invalid");

            // Both calls fail, yet the test expects a single loss report for them.
            await Assert.ThrowsAsync<HttpRequestException>(() => api.GetCurrentUserAsync());
            await Assert.ThrowsAsync<HttpRequestException>(() => api.GetCurrentCollaboratorAsync());
            // Polls up to 100 times at 50 ms, about five seconds, until the service shows
            // disconnected and the loss callback has run.
            for (var wait = 0; (api.Connected || api.LostCount == 0) && wait < 100; wait++)
            {
                await Task.Delay(50);
            }

            Assert.False(api.Connected);
            Assert.Equal(1, api.LostCount);
            // The Connection task is still pending, so the probe keeps running after the loss was
            // reported.
            Assert.False(api.Connection.IsCompleted);
        }
    }
}
