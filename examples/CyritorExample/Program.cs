// Example: Cyritor.Shared against the stand-in server in stubs/CyritorServer, started first.
// dotnet run --project examples/CyritorExample -- http://127.0.0.1:5080
using System;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Cyritor.Shared.Classes;
using Cyritor.Shared.Issues;
using Cyritor.Shared.PersistDto;
using Cyritor.Shared.Services;
using Cyritor.Shared.Sync;
using Cyritor.Shared.Wrapper;
using CyritorExample;

var serverUrl = args.Length > 0 ? args[0] : "http://127.0.0.1:5080";
var appPath = Path.Combine(Path.GetTempPath(), "cyritor-example");
var setting = new ClientSetting(serverUrl, appPath);
var api = new BaseApiService(setting, new FileStorageService(Path.Combine(appPath, "storage")));
var auth = new BaseAuthService(api, setting, setting, new FileWrapper(), new MessagePackSerializerWrapper(), new DateTimeWrapper());
var tokenFile = Path.Combine(appPath, setting.CacheFolder, "token");

var signedIn = await auth.LoginAsync("anna@example.com", "Anna-Pass-1", true);
Console.WriteLine($"signed in: {signedIn}, token remembered: {File.Exists(tokenFile)}");
var user = await api.GetCurrentUserAsync();
Console.WriteLine($"user: {user.FirstName} {user.LastName}, projects: {string.Join(", ", user.ProjectIds)}");

var projectId = user.ProjectIds[0];
await api.LoginProjectAsync(projectId);
Console.WriteLine($"project opened: {projectId}");
var firstSummary = new TaskCompletionSource<ProjectSyncLogSummaryDto>();
await api.WatchProjectAsync(projectId);
api.SubscribeProjectChangedSummaryHandler(summary =>
{
    firstSummary.TrySetResult(summary);
    return Task.CompletedTask;
});

var resourceId = await api.UploadResourceAsync(projectId, new ByteArrayContent(Encoding.UTF8.GetBytes("Prüfbericht EG")), new CancellationTokenSource());
using (var resource = new StreamReader(await api.GetResourceStreamAsync(resourceId)))
{
    Console.WriteLine($"resource {resourceId}: {await resource.ReadToEndAsync()}");
}

var posted = await api.PostAsync<PersistIssueDto, IssueDto>(
    new PersistIssueDto { ProjectId = Set(projectId), Title = Set("Riss in der Wand"), Status = Set("offen") }, default);
Console.WriteLine($"posted issue {posted.Id}: {posted.Title} ({posted.IssueStatus})");
var change = await firstSummary.Task.WaitAsync(TimeSpan.FromSeconds(10));
Console.WriteLine($"summary of {change.ProjectId}: added {string.Join(", ", change.DataSummaryEntries.SelectMany(e => e.AddedIds))}");

var read = await api.GetAsync<IssueDto>("issue", posted.Id, projectId);
Console.WriteLine($"read back: {read.Title}, created {read.CreationDate:u}");

var updated = await api.PutAsync<PersistIssueDto, IssueDto>(new PersistIssueDto { Id = posted.Id, Status = Set("erledigt") }, default);
Console.WriteLine($"updated: {updated.Title} ({updated.IssueStatus})");

var issues = await api.GetListAsync<IssueDto>("issue", projectId);
Console.WriteLine($"issues in {projectId}: {string.Join(", ", issues.Select(i => i.Title))}");

Console.WriteLine($"deleted: {await api.DeleteAsync<IssueDto>(posted.Id, default)}");
await api.TryLogoutProjectAsync();
await auth.LogoutAsync();
Console.WriteLine($"signed out, token remembered: {File.Exists(tokenFile)}");

static PropertyUpdate<T> Set<T>(T value) => new PropertyUpdate<T> { Value = value };
