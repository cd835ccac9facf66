/*
 * Tests the query side of BaseApiService against a freshly started local server. It covers lookups
 * by endpoint and id with an optional project filter, label lookups by type, project tags and
 * inbox mails, process property assignments and definitions, and the generic by-endpoint verbs.
 * Each test seeds data through post calls, partly into a second project p2, then checks which
 * items each overload returns. The sequence assertions expect results in the order the items were
 * posted.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Cyritor.Shared.Descriptors;
using Cyritor.Shared.EditProperties;
using Cyritor.Shared.Issues;
using Cyritor.Shared.PersistDto;
using Xunit;
using static Cyritor.Shared.Tests.DataTests;
using static Cyritor.Shared.Tests.StandIn;

namespace Cyritor.Shared.Tests
{
    public class QueryTests
    {
        [Fact]
        public async Task GetAndGetList_FilterByIdsAndProject()
        {
            await using var standIn = await StartAsync();
            var api = (await standIn.SignedInAsync(openProject: true)).Api;
            // a and b go to the opened project and c to p2, so the project filters have something
            // to exclude.
            var issues = await api.PostAsync<PersistIssueDto, IssueDto>(new[] { NewIssue("a"), NewIssue("b"), NewIssue("c", "p2") }, default);
            var (a, c) = (issues[0].Id, issues[2].Id);

            Assert.Equal("a", (await api.GetAsync<IssueDto>("issue", a)).Title);
            Assert.Equal("a", (await api.GetAsync<IssueDto>("issue", a, ProjectId)).Title);
            // An id that exists in another project gives null rather than an error.
            Assert.Null(await api.GetAsync<IssueDto>("issue", a, "p2"));
            // With only a project id, the single lookup returns that project's one issue.
            Assert.Equal("c", (await api.GetAsync<IssueDto>("issue", projectId: "p2")).Title);
            Assert.Equal(new[] { "a", "c" }, (await api.GetListAsync<IssueDto>("issue", new[] { a, c })).Select(i => i.Title));
            Assert.Equal(new[] { "a" }, (await api.GetListAsync<IssueDto>("issue", new[] { a, c }, ProjectId)).Select(i => i.Title));
            Assert.Equal(new[] { "a", "b" }, (await api.GetListAsync<IssueDto>("issue", ProjectId)).Select(i => i.Title));
            // Without ids or a project, the list spans every project, giving all three issues.
            Assert.Equal(3, (await api.GetListAsync<IssueDto>("issue")).Count);
        }

        [Fact]
        public async Task Labels_FilterByTypeIdsAndProject()
        {
            await using var standIn = await StartAsync();
            var api = (await standIn.SignedInAsync(openProject: true)).Api;
            var labels = new[]
            {
                new LabelDto { Id = "l1", Type = 1, ProjectId = ProjectId, Name = "offen", Color = "#FF0000" },
                new LabelDto { Id = "l2", Type = 1, ProjectId = "p2", Name = "erledigt" },
                new LabelDto { Id = "l3", Type = 2, ProjectId = ProjectId, Name = "Mangel", Color = "#00FF00" },
            };
            // The three labels go in as one array post. l2 sits in p2 and l3 has type 2, so each
            // filter below drops one of them.
            await api.PostByEndpointAsync<IReadOnlyList<LabelDto>, LabelDto[]>("label", labels, default);

            Assert.Equal("offen", (await api.GetLabelAsync((LabelType)1, "l1")).Name);
            Assert.Equal("offen", (await api.GetLabelAsync((LabelType)1, "l1", ProjectId)).Name);
            // The type is part of the lookup, so l1 asked for with type 2 gives null.
            Assert.Null(await api.GetLabelAsync((LabelType)2, "l1"));
            // Ids of another type are skipped, so asking for all three with type 1 gives only l1
            // and l2.
            Assert.Equal(new[] { "l1", "l2" }, (await api.GetLabelsAsync((LabelType)1, new[] { "l1", "l2", "l3" })).Select(l => l.Id));
            Assert.Equal(new[] { "l1" }, (await api.GetLabelsAsync((LabelType)1, new[] { "l1", "l2" }, ProjectId)).Select(l => l.Id));
            Assert.Equal(new[] { "l1", "l2" }, (await api.GetLabelsAsync((LabelType)1)).Select(l => l.Id));
            Assert.Equal(new[] { "l2" }, (await api.GetLabelsAsync((LabelType)1, "p2")).Select(l => l.Id));

            // The raw $filter query returns labels of both types in the project, read as name and
            // color.
            var descriptors = await api.GetIssueDescriptorsAsync<ColorDescriptorDto>($"label?$filter=projectId eq '{ProjectId}'");
            Assert.Equal(new[] { ("offen", "#FF0000"), ("Mangel", "#00FF00") }, descriptors.Select(d => (d.Name, d.Color)));
        }

        [Fact]
        public async Task ProjectLists_TagsAndInboxEmails()
        {
            await using var standIn = await StartAsync();
            var api = (await standIn.SignedInAsync(openProject: true)).Api;
            await api.PostByEndpointAsync<LabelDto, PersistTagDto>("tag", new PersistTagDto { ProjectId = ProjectId, Name = Set("Statik") }, default);
            await api.PostByEndpointAsync<LabelDto, PersistTagDto>("tag", new PersistTagDto { ProjectId = "p2", Name = Set("Brandschutz") }, default);
            // The inbox mail is posted as an anonymous object whose ProjectId comes from the
            // constant.
            await api.PostByEndpointAsync<InboxEmailDto, object>("Inbox", new { ProjectId, Subject = "Pläne EG" }, default);

            Assert.Equal("Statik", Assert.Single(await api.GetTagsInProjectAsync(ProjectId)).Name);
            Assert.Equal("Pläne EG", Assert.Single(await api.GetInboxEmailsInProjectAsync(ProjectId)).Subject);
            // p2 has no inbox mail, so an empty list comes back rather than null.
            Assert.Empty(await api.GetInboxEmailsInProjectAsync("p2"));
        }

        [Fact]
        public async Task ProcessProperties_BelongToTheProcess()
        {
            await using var standIn = await StartAsync();
            var api = (await standIn.SignedInAsync(openProject: true)).Api;
            var process = await api.PostAsync<CreateProcessDto, ProcessDto>(new CreateProcessDto { Name = "Abnahme", ProjectId = ProjectId }, default);

            // A new process already has an assignments object that carries its id and holds no
            // assignments.
            var assignments = await api.GetProcessPropertyAssignmentsAsync(process.Id);
            Assert.Equal(process.Id, assignments.Id);
            Assert.Empty(assignments.PropertyAssignments);

            var definition = new CreatePropertyDefinitionDto { PropertyName = "Brandschutzklasse", PropertySetName = "Pset_Wall" };
            // Definitions are posted with the process id as Id, which ties them to the process;
            // reading back by that id gives the one definition.
            await api.PostAsync<CreateProcessPropertyDefinitionsDto, ProcessPropertyDefinitionsDto>(
                new CreateProcessPropertyDefinitionsDto { Id = process.Id, PropertyDefinitions = new[] { definition } }, default);
            var definitions = await api.GetProcessPropertyDefinitionsAsync(process.Id);
            Assert.Equal("Brandschutzklasse", Assert.Single(definitions.PropertyDefinitions).PropertyName);
        }

        [Fact]
        public async Task ByEndpoint_GetPostPutPatchDelete_AndVersion()
        {
            await using var standIn = await StartAsync();
            var api = (await standIn.SignedInAsync(openProject: true)).Api;

            // The by-endpoint calls take the endpoint string, and their first type argument is the
            // response type, here the posted issues with their new ids.
            var posted = await api.PostByEndpointAsync<IReadOnlyList<IssueDto>, PersistIssueDto[]>("issue", new[] { NewIssue("a"), NewIssue("b") }, default);
            var ids = posted.Select(i => i.Id).ToArray();
            var put = await api.PutByEndpointAsync<IssueDto, PersistIssueDto>("issue", new PersistIssueDto { Id = ids[0], Title = Set("a2") }, default);
            var patched = await api.PatchByEndpoint<IssueDto, PersistIssueDto>("issue", new PersistIssueDto { Id = ids[1], Description = Set("Riss") }, default);
            // The patch set only the description, so the second issue keeps its title b.
            Assert.Equal(("a2", "b", "Riss"), (put.Title, patched.Title, patched.Description));

            // Ids joined with commas after the endpoint fetch several items in one request.
            Assert.Equal(new[] { "a2", "b" }, (await api.GetDataByEndpointAsync<IssueDto>("issue/" + string.Join(",", ids))).Select(i => i.Title));
            Assert.Equal(AnnaMail, (await api.GetDtoByEndpointAsync<UserDto>("user/current")).Email);
            // Deleting both ids leaves nothing under the issue endpoint.
            Assert.True(await api.DeleteByEndpointAsync<IssueDto>("issue", ids, default));
            Assert.Empty(await api.GetDataByEndpointAsync<IssueDto>("issue"));

            // The version call takes a full URL rather than an endpoint.
            Assert.StartsWith("1.0.0", await api.GetVersionInfoAsync(standIn.Url + "/api/version"));
        }
    }
}
