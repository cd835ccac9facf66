/*
 * Exercises the file calls of BaseApiService against a freshly started local server: uploads read
 * back byte for byte, document versioning and precheck, zipped version downloads, share links, IFC
 * import, default roles and filtered exports. Each test starts its own server with StartAsync,
 * signs in with the project opened, and disposes the server when the test ends through await
 * using. Uploads are built as multipart forms by Files. Results are read back as text by ReadAsync
 * or as zip entries by Unzip. AcceptRecorder sits in the HttpClient pipeline and captures the
 * Accept header each request carried.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Cyritor.Shared.Classes;
using Cyritor.Shared.Interfaces;
using Cyritor.Shared.Issues;
using Cyritor.Shared.PersistDto;
using Xunit;
using static Cyritor.Shared.Tests.DataTests;
using static Cyritor.Shared.Tests.StandIn;

namespace Cyritor.Shared.Tests
{
    public class FileTests
    {
        /// <summary>
        /// Lets a plain list of FilterDto be passed where an IFilterCollection is expected; GetDtos
        /// hands back the list itself, so the items added by a collection initializer are exactly
        /// what gets sent.
        /// </summary>
        private class Filters : List<FilterDto>, IFilterCollection
        {
            public IReadOnlyList<FilterDto> GetDtos() => this;
        }

        /// <summary>
        /// Notes the path and Accept header of each request.
        /// </summary>
        private class AcceptRecorder : DelegatingHandler
        {
            /// <summary>
            /// Chains to a real HttpClientHandler so that requests still reach the server after
            /// being noted; a DelegatingHandler without an inner handler cannot send at all.
            /// </summary>
            public AcceptRecorder() : base(new HttpClientHandler())
            {
            }

            /// <summary>
            /// Each entry pairs the request path, without query, with all Accept values joined into
            /// one string, which is empty when the request set none.
            /// </summary>
            public List<(string path, string accept)> Requests { get; } = new List<(string path, string accept)>();

            protected override Task<HttpResponseMessage> SendAsync(HttpRequestMessage request, CancellationToken cancellationToken)
            {
                // One client may send several requests at once, so adds are serialized; readers
                // take the same lock.
                lock (Requests)
                {
                    Requests.Add((request.RequestUri.AbsolutePath, request.Headers.Accept.ToString()));
                }

                return base.SendAsync(request, cancellationToken);
            }
        }

        /// <summary>
        /// Every (name, text) pair becomes a UTF-8 part named file with that file name, all in one
        /// form, so Files(("a.pdf","a1"),("b.pdf","b1")) uploads two files that the server turns
        /// into two document versions.
        /// </summary>
        private static MultipartFormDataContent Files(params (string name, string text)[] files)
        {
            var content = new MultipartFormDataContent();
            foreach (var (name, text) in files)
            {
                content.Add(new ByteArrayContent(Encoding.UTF8.GetBytes(text)), "file", name);
            }

            return content;
        }

        /// <summary>
        /// Line endings are normalized to \n so the expected export texts compare equal on any
        /// platform.
        /// </summary>
        private static async Task<string> ReadAsync(Stream stream) => (await new StreamReader(stream).ReadToEndAsync()).ReplaceLineEndings("\n");

        /// <summary>
        /// Maps each entry's full path to its text content; two entries with the same path would
        /// make ToDictionary throw.
        /// </summary>
        private static Dictionary<string, string> Unzip(Stream stream)
            => new ZipArchive(stream).Entries.ToDictionary(e => e.FullName, e => new StreamReader(e.Open()).ReadToEnd());

        [Fact]
        public async Task Uploads_GiveTheSameBytesBack()
        {
            await using var standIn = await StartAsync();
            var api = (await standIn.SignedInAsync(openProject: true)).Api;
            // Includes 0 and values above 127, so a round trip that treats the body as text would
            // show up as a mismatch.
            var bytes = new byte[] { 0, 1, 2, 250, 255 };

            // Each upload returns an id that GetResourceStreamAsync accepts. The model is sent raw
            // and the report as a multipart form. The resource is sent as the same bytes reversed,
            // so the two binary uploads can be told apart.
            var model = await api.UploadModelAsync(ProjectId, "handle-1", new ByteArrayContent(bytes), new CancellationTokenSource());
            var report = await api.UploadReportAsync(ProjectId, Files(("report.txt", "Bericht")), new CancellationTokenSource());
            var resource = await api.UploadResourceAsync(ProjectId, new ByteArrayContent(bytes.Reverse().ToArray()), new CancellationTokenSource());

            var modelCopy = new MemoryStream();
            await (await api.GetResourceStreamAsync(model)).CopyToAsync(modelCopy);
            Assert.Equal(bytes, modelCopy.ToArray());
            Assert.Equal("Bericht", await ReadAsync(await api.GetResourceStreamAsync(report)));
            var resourceCopy = new MemoryStream();
            await (await api.GetResourceStreamAsync(resource)).CopyToAsync(resourceCopy);
            Assert.Equal(bytes.Reverse(), resourceCopy.ToArray());
            // An unknown id surfaces as ApiRequestException carrying the HTTP status, here 404.
            var missing = await Assert.ThrowsAsync<ApiRequestException>(() => api.GetResourceStreamAsync("missing"));
            Assert.Equal(HttpStatusCode.NotFound, missing.StatusCode);
        }

        [Fact]
        public async Task Documents_UploadVersionsAndPrecheck()
        {
            await using var standIn = await StartAsync();
            var api = (await standIn.SignedInAsync(openProject: true)).Api;

            var document = await api.UploadDocumentAsync(ProjectId, Files(("Plan.pdf", "v1")), new CancellationTokenSource());
            // The stored name is lower-cased, Plan.pdf becoming plan.pdf, and a first upload holds
            // exactly one version.
            Assert.Equal((ProjectId, "plan.pdf"), (document.ProjectId, document.NormalizedName));
            Assert.Single(document.DocumentVersionIds);

            var first = await api.UploadDocumentWithFolderIdAsync(ProjectId, "f1", Files(("a.pdf", "a1"), ("b.pdf", "b1")), new CancellationTokenSource());
            // Uploading a.pdf again into folder f1 adds version 2 to the same document instead of
            // creating a new one, while b.pdf stays at version 1.
            var second = await api.UploadDocumentWithFolderIdAsync(ProjectId, "f1", Files(("a.pdf", "a2")), new CancellationTokenSource());
            Assert.Equal(new[] { ("a.pdf", 1, "f1"), ("b.pdf", 1, "f1") }, first.Select(v => (v.Name, v.VersionNumber, v.FolderId)));
            Assert.Equal((2, first[0].DocumentId), (second.Single().VersionNumber, second.Single().DocumentId));

            // Precheck predicts without uploading, and name matching ignores case. A.pdf finds
            // a.pdf, now at version 2, and predicts 3; the unknown c.pdf predicts 1.
            var precheck = await api.UploadDocumentPrecheckAsync(ProjectId, "f1", new[] { "A.pdf", "c.pdf" }, default);
            Assert.Equal(new int?[] { 3, 1 }, precheck.PrecheckResults.Select(r => r.PredictedVersion));
            Assert.True(precheck.AllSuccess);
            // With a null folder the lookup finds plan.pdf from the first upload, which has one
            // version, so 2 is predicted.
            Assert.Equal(2, (await api.UploadDocumentPrecheckAsync(ProjectId, null, new[] { "plan.pdf" }, default)).PrecheckResults.Single().PredictedVersion);
        }

        [Fact]
        public async Task DocumentVersions_DownloadShareImport_AndDefaultRoles()
        {
            await using var standIn = await StartAsync();
            var api = (await standIn.SignedInAsync(openProject: true)).Api;
            var versions = await api.UploadDocumentWithFolderIdAsync(ProjectId, null, Files(("a.ifc", "IFC a"), ("b.pdf", "PDF b")), new CancellationTokenSource());
            var ids = versions.Select(v => v.Id).ToArray();

            var expected = new Dictionary<string, string> { ["a.ifc"] = "IFC a", ["b.pdf"] = "PDF b" };
            // The GET and POST variants both return a zip keyed by file name. The POST gets only
            // the second id, so only b.pdf comes back.
            Assert.Equal(expected, Unzip(await api.GetDocumentVersionStreamAsync(ids)));
            Assert.Equal(new Dictionary<string, string> { ["b.pdf"] = "PDF b" }, Unzip(await api.PostDocumentVersionStreamAsync(ids.Skip(1))));

            // The call reports true when every version id exists and false as soon as one of them
            // is unknown.
            Assert.True(await api.CreateShareLinkAsync(new ShareDocumentsRequest { DocumentVersionIds = ids, Emails = new[] { "gast@example.com" } }));
            Assert.False(await api.CreateShareLinkAsync(new ShareDocumentsRequest { DocumentVersionIds = new[] { ids[0], "missing" } }));

            // Importing the IFC version returns that same version with a model id and an import
            // finish date filled in.
            var imported = await api.ImportIfcDocumnetAsync(ids[0]);
            Assert.Equal(ids[0], imported.Id);
            Assert.NotNull(imported.ModelId);
            Assert.NotNull(imported.ImportFinishDate);

            // The default roles come back in a fixed order, the first one marked admin, each with
            // an id assigned by the server.
            var roles = await api.CreateDefaultRoleDefinitionsAsync();
            Assert.Equal(new[] { ("Administrator", true), ("Mitglied", false) }, roles.Select(r => (r.RoleName, r.IsAdmin)));
            Assert.All(roles, r => Assert.False(string.IsNullOrEmpty(r.RoleId)));
        }

        [Fact]
        public async Task Exports_ListWhatTheFiltersKeep()
        {
            await using var standIn = await StartAsync();
            var recorder = new AcceptRecorder();
            // The recorder is wired into the client's HttpClient, so every request the api makes
            // below is captured.
            var api = (await standIn.SignedInAsync(openProject: true, httpClient: new HttpClient(recorder))).Api;
            var crack = NewIssue("Riss");
            // Riss is open and tagged t1 while Fleck is closed, so each filter below keeps a
            // different subset.
            crack.Status = Set("offen");
            crack.Tags = Set<IReadOnlyList<string>>(new[] { "t1" });
            var stain = NewIssue("Fleck");
            stain.Status = Set("erledigt");
            var issues = await api.PostAsync<PersistIssueDto, IssueDto>(new[] { crack, stain }, default);
            await api.UploadDocumentWithFolderIdAsync(ProjectId, null, Files(("plan.pdf", "p"), ("foto.jpg", "f")), new CancellationTokenSource());

            // Issue filters and document filters are passed separately. The status filter Offen
            // matches the status offen regardless of case, so this pair keeps only Riss and
            // plan.pdf.
            var open = new Filters { new FilterDto { PropertyName = "IssueStatus", Value = "Offen" } };
            var plans = new Filters { new FilterDto { PropertyName = "Name", Value = "plan.pdf" } };
            var pdf = await ReadAsync(await api.GetPdfStreamAsync(ProjectId, open, plans));
            Assert.Equal($"Cyritor pdf export (stand-in) of project {ProjectId}\nIssues:\n- Riss\nDocuments:\n- plan.pdf\n", pdf);

            // Filtering on Tags keeps the issue carrying t1. A null filter collection applies no
            // filtering, so the closed issue appears as well.
            var tagged = new Filters { new FilterDto { PropertyName = "Tags", Value = "t1" } };
            Assert.Equal($"Cyritor bcf export (stand-in) of project {ProjectId}\nIssues:\n- Riss\n", await ReadAsync(await api.GetBcfStreamAsync(ProjectId, tagged, null)));
            Assert.Contains("- Fleck", await ReadAsync(await api.GetBcfStreamAsync(ProjectId, null, null)));

            // The activity log lists each addition with the signed-in user's email, including the
            // issue id returned by the post.
            var activities = await ReadAsync(await api.GetActivitiesExportStreamAsync(ProjectId));
            Assert.Contains($"{AnnaMail} Added issue {issues[0].Id}", activities);
            Assert.Contains($"{AnnaMail} Added documentVersion", activities);
            // The lock matches the one the handler writes under.
            lock (recorder.Requests)
            {
                // Data requests such as the issue post ask for the MessagePack media type, while
                // every export download sends no Accept header at all.
                Assert.Contains(recorder.Requests, r => r == ("/api/issue", MsgPack.MsgPack.UsedMediaType));
                Assert.All(recorder.Requests.Where(r => r.path.Contains("export")), r => Assert.Empty(r.accept));
            }
        }
    }
}
