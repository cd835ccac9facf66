/*
 * Checks how the client's Api creates, reads, updates and deletes records on a fresh server while
 * keeping copies in its local Storage. Persist DTOs carry PropertyUpdate wrappers built by Set, so
 * an update changes only the properties that were set. GetImmutable prefers the stored copy, while
 * GetMutable races storage against the server. SlowStorage and SlowGetHandler add half a second to
 * one side of that race, so each outcome can be forced.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;
using Cyritor.Shared.Classes;
using Cyritor.Shared.EditProperties;
using Cyritor.Shared.Interfaces.Dto;
using Cyritor.Shared.Interfaces.Services;
using Cyritor.Shared.Issues;
using Cyritor.Shared.PersistDto;
using CyritorExample;
using Xunit;
using static Cyritor.Shared.Tests.StandIn;

namespace Cyritor.Shared.Tests
{
    public class DataTests
    {
        /// <summary>
        /// Storage that reads a DTO half a second late.
        /// </summary>
        private class SlowStorage : FileStorageService, IStorageService
        {
            public SlowStorage(string folder) : base(folder)
            {
            }

            /// <summary>
            /// Declared new, not override. Listing IStorageService again on this class makes calls
            /// through that interface map to this method, so the delay still applies where the
            /// client holds the storage as IStorageService.
            /// </summary>
            public new async Task<T> GetDtoAsync<T>(string id) where T : IGetDto
            {
                await Task.Delay(500);
                return await base.GetDtoAsync<T>(id);
            }
        }

        /// <summary>
        /// Answers every GET half a second late.
        /// </summary>
        private class SlowGetHandler : DelegatingHandler
        {
            public SlowGetHandler() : base(new HttpClientHandler())
            {
            }

            protected override async Task<HttpResponseMessage> SendAsync(HttpRequestMessage request, CancellationToken cancellationToken)
            {
                if (request.Method == HttpMethod.Get)
                {
                    // Only GET is delayed, so the POST and PUT calls that set up a test run at
                    // normal speed; passing the token lets a cancelled request stop waiting.
                    await Task.Delay(500, cancellationToken);
                }

                return await base.SendAsync(request, cancellationToken);
            }
        }

        /// <summary>
        /// Wraps a value as a property update; properties left null in a persist DTO are not
        /// changed, as the status update in the list test shows by keeping the title.
        /// </summary>
        internal static PropertyUpdate<T> Set<T>(T value) => new PropertyUpdate<T> { Value = value };

        internal static PersistIssueDto NewIssue(string title, string projectId = ProjectId)
            => new PersistIssueDto { ProjectId = Set(projectId), Title = Set(title) };

        /// <summary>
        /// Sets only the title, so every other property of the issue stays as it was.
        /// </summary>
        private static Task<IssueDto> RetitleAsync(Client client, string id, string title)
            => client.Api.PutAsync<PersistIssueDto, IssueDto>(new PersistIssueDto { Id = id, Title = Set(title) }, default);

        [Fact]
        public async Task LoginProject_SwitchesToTheProjectToken_AndBack()
        {
            await using var standIn = await StartAsync();
            var api = (await standIn.SignedInAsync()).Api;

            var unknown = await Assert.ThrowsAsync<ApiRequestException>(() => api.LoginProjectAsync("p9"));
            // An unknown project throws with NotFound and the server's message, and the client
            // keeps no project token.
            Assert.Equal((HttpStatusCode.NotFound, "Das Projekt p9 wurde nicht gefunden."), (unknown.StatusCode, unknown.Message));
            Assert.Null(api.ProjectAuthToken);

            var projectToken = await api.LoginProjectAsync(ProjectId);
            Assert.NotEqual(api.UserAuthToken.Bearer, projectToken.Bearer);
            await api.TryLogoutProjectAsync();

            Assert.Null(api.ProjectAuthToken);
            // The project token handed out earlier is refused after logout, while the user's own
            // token keeps working on the next call.
            await Assert.ThrowsAsync<ApiRequestException>(() => api.IsAuthTokenValidAsync(new Auth.AuthUserTokenDto { Bearer = projectToken.Bearer }));
            Assert.Equal(AnnaMail, (await api.GetCurrentUserAsync()).Email);
        }

        [Fact]
        public async Task PostAndPut_OnListEndpoints_ApplyThePropertyUpdates()
        {
            await using var standIn = await StartAsync();
            var client = await standIn.SignedInAsync(openProject: true);
            var api = client.Api;

            // The list overload returns the created issues in the order they were sent, and each
            // one is also written to Storage.
            var issues = await api.PostAsync<PersistIssueDto, IssueDto>(new[] { NewIssue("eins"), NewIssue("zwei") }, default);
            Assert.Equal(new[] { "eins", "zwei" }, issues.Select(i => i.Title));
            Assert.All(issues, i => Assert.True(client.Storage.IsStored<IssueDto>(i.Id)));

            var update = new PersistIssueDto { Id = issues[0].Id, Status = Set("erledigt"), Tags = Set<IReadOnlyList<string>>(new[] { "t1" }) };
            var updated = await api.PutAsync<PersistIssueDto, IssueDto>(update, default);
            // Only Status and Tags were set, so the title and project from creation survive the
            // update.
            Assert.Equal(("eins", "erledigt", "t1", ProjectId), (updated.Title, updated.IssueStatus, updated.Tags.Single(), updated.ProjectId));
            await Assert.ThrowsAsync<ApiRequestException>(() => RetitleAsync(client, "missing", "x"));

            var project = await api.PostAsync<CreateProjectDto, ProjectDto>(new CreateProjectDto { Name = Set("Umbau Süd") }, default);
            Assert.Equal("Umbau Süd", project.Name);
            // Creating a project also adds it to the current user's project list.
            Assert.Contains(project.Id, (await api.GetCurrentUserAsync()).ProjectIds);

            var comment = await api.PostAsync<PersistCommentDto, CommentDto>(new PersistCommentDto { IssueId = Set(issues[0].Id), Text = Set("Bitte prüfen") }, default);
            Assert.Equal((issues[0].Id, "Bitte prüfen"), (comment.IssueId, comment.Text));
        }

        [Fact]
        public async Task PostPutAndDelete_OnTheSingleEndpoint()
        {
            await using var standIn = await StartAsync();
            var client = await standIn.SignedInAsync(openProject: true);
            var api = client.Api;

            // Process DTOs use plain properties instead of PropertyUpdate wrappers and go to a
            // single-record endpoint.
            var process = await api.PostAsync<CreateProcessDto, ProcessDto>(new CreateProcessDto { Name = "Abnahme", ProjectId = ProjectId }, default);
            var renamed = await api.PutAsync<UpdateProcessDto, ProcessDto>(new UpdateProcessDto { Id = process.Id, Name = "Abnahme EG" }, default);
            Assert.Equal((process.Id, "Abnahme EG", ProjectId), (renamed.Id, renamed.Name, renamed.ProjectId));
            Assert.True(client.Storage.IsStored<ProcessDto>(process.Id));

            // Delete returns true and also removes the stored copy; deleting the same id again
            // returns false instead of throwing.
            Assert.True(await api.DeleteAsync<ProcessDto>(process.Id, default));
            Assert.False(client.Storage.IsStored<ProcessDto>(process.Id));
            Assert.Empty(await api.GetListAsync<ProcessDto>("processnew", ProjectId));
            Assert.False(await api.DeleteAsync<ProcessDto>(process.Id, default));
        }

        [Fact]
        public async Task DeleteMany_RemovesFromServerAndStorage()
        {
            await using var standIn = await StartAsync();
            var client = await standIn.SignedInAsync(openProject: true);
            var issues = await client.Api.PostAsync<PersistIssueDto, IssueDto>(new[] { NewIssue("eins"), NewIssue("zwei") }, default);

            Assert.True(await client.Api.DeleteAsync<IssueDto>(issues.Select(i => i.Id), default));
            Assert.Empty(await client.Api.GetListAsync<IssueDto>("issue", ProjectId));
            Assert.False(client.Storage.IsStored<IssueDto>(issues[0].Id));
            Assert.False(await client.Api.DeleteAsync<IssueDto>(new[] { issues[0].Id }, default));
        }

        [Fact]
        public async Task GetImmutable_ServesStoredCopies_AndFallsBackToTheServer()
        {
            await using var standIn = await StartAsync();
            var client = await standIn.SignedInAsync(openProject: true);
            var other = await standIn.SignedInAsync(openProject: true);
            var stored = await client.Api.PostAsync<PersistIssueDto, IssueDto>(new[] { NewIssue("a"), NewIssue("b") }, default);
            var notStored = await other.Api.PostAsync<PersistIssueDto, IssueDto>(NewIssue("c"), default);
            // Another client changes the first issue on the server, so the server's version and
            // this client's stored copy now differ.
            await RetitleAsync(other, stored[0].Id, "a2");

            // The stored copy is served without asking the server, hence the old title.
            Assert.Equal("a", (await client.Api.GetImmutableAsync<IssueDto>(stored[0].Id)).Title);

            File.Delete(client.Storage.PathOf<IssueDto>(stored[0].Id));
            // With the file gone, the record comes from the server and is written back to storage.
            Assert.Equal("a2", (await client.Api.GetImmutableAsync<IssueDto>(stored[0].Id)).Title);
            Assert.True(File.Exists(client.Storage.PathOf<IssueDto>(stored[0].Id)));

            File.Delete(client.Storage.PathOf<IssueDto>(stored[1].Id));
            var ids = new[] { notStored.Id, stored[0].Id, stored[1].Id };
            // The result keeps the order of the ids asked for, mixing a never-stored issue, a
            // stored one and one fetched again from the server.
            Assert.Equal(new[] { "c", "a2", "b" }, (await client.Api.GetImmutableAsync<IssueDto>(ids)).Select(i => i.Title));
            Assert.True(client.Storage.IsStored<IssueDto>(notStored.Id));
            Assert.True(File.Exists(client.Storage.PathOf<IssueDto>(stored[1].Id)));
        }

        [Fact]
        public async Task GetMutable_GivesTheStoredCopyAndTheApiTask_WhenStorageIsFaster()
        {
            await using var standIn = await StartAsync();
            // Every GET from this client waits half a second, so storage answers first.
            var client = await standIn.SignedInAsync(openProject: true, httpClient: new HttpClient(new SlowGetHandler()));
            var other = await standIn.SignedInAsync(openProject: true);
            var issue = await client.Api.PostAsync<PersistIssueDto, IssueDto>(NewIssue("alt"), default);
            await RetitleAsync(other, issue.Id, "neu");

            // Storage won the race, so the stored copy comes back at once together with the still
            // running server request, which later yields the newer title.
            var (stored, apiTask) = await client.Api.GetMutableAsync<IssueDto>(issue.Id);
            Assert.Equal("alt", stored.Title);
            Assert.Equal("neu", (await apiTask).Title);

            await RetitleAsync(other, issue.Id, "neuer");
            // The list form behaves the same way; the stored copy now holds the title that the
            // previous server task fetched, so that result was stored.
            var (storedList, listTask) = await client.Api.GetMutableAsync<IssueDto>(new[] { issue.Id });
            Assert.Equal("neu", storedList.Single().Title);
            Assert.Equal("neuer", (await listTask).Single().Title);
        }

        [Fact]
        public async Task GetMutable_GivesTheApiCopyAlone_WhenTheApiIsFasterOrNothingIsStored()
        {
            await using var standIn = await StartAsync();
            // Storage reads here wait half a second, so the server answers first.
            var client = await standIn.SignedInAsync(openProject: true, storage: new SlowStorage(Path.Combine(standIn.AppPath, "slow")));
            var other = await standIn.SignedInAsync(openProject: true);
            var issue = await client.Api.PostAsync<PersistIssueDto, IssueDto>(NewIssue("alt"), default);
            await RetitleAsync(other, issue.Id, "neu");

            var (result, apiTask) = await client.Api.GetMutableAsync<IssueDto>(issue.Id);
            Assert.Equal("neu", result.Title);
            // When the server wins, its copy is the result and no second task is returned.
            Assert.Null(apiTask);

            var unstored = await other.Api.PostAsync<PersistIssueDto, IssueDto>(NewIssue("fremd"), default);
            var (fresh, none) = await client.Api.GetMutableAsync<IssueDto>(unstored.Id);
            // Nothing is stored for this issue, so the server copy comes back and the task is null
            // as well.
            Assert.Equal(("fremd", null), (fresh.Title, none));
        }
    }
}
