// Stand-in Cyritor server: a small in-memory replacement of the Cyritor API for the example and
// the tests, not the real service. It answers JSON under /api and serves only what Cyritor.Shared
// calls. Sign-in is a plain stand-in: tokens are random strings with an expiry, no real security.
using System.Globalization;
using System.Reflection;
using client_dtos.Dtos;
using Cyritor.Shared;
using Cyritor.Shared.Auth;
using Cyritor.Shared.Classes;
using Cyritor.Shared.Sync;
using Microsoft.AspNetCore.SignalR;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace CyritorServer
{
    public static class StandInServer
    {
        /// <summary>
        /// Collections whose GET by id answers one object instead of a list.
        /// </summary>
        private static readonly HashSet<string> s_singleCollections = new(StringComparer.OrdinalIgnoreCase) { "propertyassignment", "propertydefinition", "property-list" };

        /// <summary>
        /// The requests that need no token.
        /// </summary>
        private static readonly HashSet<string> s_publicRequests = new(StringComparer.OrdinalIgnoreCase)
        {
            "POST /api/auth-user", "POST /api/auth-user/totp", "POST /api/account/validatePassword", "GET /api/version",
        };

        public static void Main(string[] args) => Build(args).Run();

        public static WebApplication Build(string[] args)
        {
            var builder = WebApplication.CreateBuilder(args);
            builder.Logging.SetMinimumLevel(LogLevel.Warning);
            builder.Services.AddSignalR();
            var store = Store.Load(Path.Combine(AppContext.BaseDirectory, "seed.json"));
            var app = builder.Build();

            var hub = app.Services.GetRequiredService<IHubContext<SyncHub>>();
            store.ProjectChanged += summary => hub.Clients.Group(SyncHub.ProjectGroup(summary.ProjectId)).SendAsync("OnProjectChangedSummaryAsync", summary);
            store.MembershipChanged += (userId, projectId, added)
                => hub.Clients.Group(SyncHub.ConnectionsGroup(userId)).SendAsync(added ? "OnUserAddedToProjectAsync" : "OnUserRemovedFromProjectAsync", userId, projectId);
            store.UserChanged += userId => hub.Clients.Group(SyncHub.UserGroup(userId)).SendAsync("OnUserChangedAsync", new UserChangedDto { UserId = userId });

            app.Use(async (context, next) =>
            {
                var request = context.Request;
                if (!s_publicRequests.Contains(request.Method + " " + request.Path))
                {
                    var session = store.Find(Bearer(context));
                    if (session == null)
                    {
                        context.Response.StatusCode = StatusCodes.Status401Unauthorized;
                        return;
                    }

                    context.Items[nameof(Session)] = session;
                }

                await next();
            });

            app.MapHub<SyncHub>("/api/syncHub");
            var api = app.MapGroup("/api");
            api.MapPost("/auth-user", async (HttpRequest request) =>
            {
                var credentials = await BodyAsync<Credentials>(request);
                return Json(store.Login(credentials.Mail, credentials.Password, credentials.Remember, null));
            });
            api.MapPost("/auth-user/totp", async (HttpRequest request) =>
            {
                var credentials = await BodyAsync<TwoFactorCredentialsDto>(request);
                return Json(store.Login(credentials.Mail, credentials.Password, credentials.Remember, credentials.TwoFactorCode));
            });
            api.MapGet("/auth-user", (HttpContext context) => Json(store.IssueToken(SessionOf(context).UserId, SessionOf(context).Remember)));
            api.MapGet("/auth-user/isvalid", () => Results.Ok());
            api.MapDelete("/auth-user/signout", (HttpContext context) => Revoke(store, context));
            api.MapPut("/auth-user/password", async (HttpContext context, HttpRequest request) => Json(store.ChangePassword(SessionOf(context).UserId, await BodyAsync<ChangePasswordDto>(request))));
            api.MapGet("/account/newauth", (HttpContext context) => Json(store.IssueToken(SessionOf(context).UserId, false)));
            api.MapPost("/account/validatePassword", async (HttpRequest request) => Json(Store.ValidatePassword(await BodyAsync<string>(request))));
            api.MapGet("/user/current", (HttpContext context) => Json(store.GetUser(SessionOf(context).UserId)));
            api.MapGet("/collaborator/current", (HttpContext context) => Json(store.FindCollaborator(u => u.Id == SessionOf(context).UserId)));
            api.MapGet("/user/{mail}", (string mail) => store.FindCollaborator(u => string.Equals(u.Email, mail, StringComparison.OrdinalIgnoreCase)) is { } collaborator
                ? Json(collaborator)
                : Error(StatusCodes.Status404NotFound, $"Kein Benutzer mit der E-Mail-Adresse {mail}."));
            api.MapGet("/auth-project/open/{id}", (HttpContext context, string id) => store.OpenProject(SessionOf(context), id) is { } token
                ? Json(new AuthProjectTokenDto { Bearer = token.Bearer })
                : Error(StatusCodes.Status404NotFound, $"Das Projekt {id} wurde nicht gefunden."));
            api.MapDelete("/auth-project/leave", (HttpContext context) => Revoke(store, context));
            api.MapGet("/version", () => Results.Text(typeof(StandInServer).Assembly.GetCustomAttribute<AssemblyInformationalVersionAttribute>()?.InformationalVersion));

            api.MapPost("/upload/{projectId}/{uploadHandle}", async (HttpRequest request) => Results.Text(await AddFileAsync(store, request)));
            api.MapPost("/report/{projectId}", async (HttpRequest request) => Results.Text(await AddFileAsync(store, request)));
            api.MapPost("/resource/{projectId}", async (HttpRequest request) => Results.Text(await AddFileAsync(store, request)));
            api.MapGet("/resource/{id}", (string id) => store.GetFile(id) is { } file
                ? Results.File(file.bytes, "application/octet-stream", file.name)
                : Error(StatusCodes.Status404NotFound, $"Die Datei {id} wurde nicht gefunden."));
            api.MapPost("/document/{projectId}", async (HttpContext context, string projectId) =>
            {
                var (name, bytes) = (await FilesAsync(context.Request))[0];
                return Json(Documents.Upload(store, SessionOf(context), projectId, null, name, bytes).document);
            });
            api.MapPost("/document", async (HttpContext context, string folderId) => Json((await FilesAsync(context.Request))
                .Select(file => Documents.Upload(store, SessionOf(context), SessionOf(context).ProjectId, folderId, file.name, file.bytes).version).ToList()));
            api.MapPost("/document/check/{projectId}", async (HttpRequest request, string projectId, string folderId)
                => Json(Documents.Precheck(store, projectId, folderId, await BodyAsync<string[]>(request))));
            api.MapPatch("/documentVersion/import/{versionId}", (HttpContext context, string versionId) => store.Update("documentVersion",
                    JObject.FromObject(new { Id = versionId, ModelId = Guid.NewGuid().ToString("N"), ImportStartDate = DateTime.UtcNow, ImportFinishDate = DateTime.UtcNow }), SessionOf(context)) is { } version
                ? Json(version)
                : Error(StatusCodes.Status404NotFound, $"Die Dokumentversion {versionId} wurde nicht gefunden."));
            api.MapMethods("/documentVersion/download", new[] { "GET", "POST" }, async (HttpRequest request) => Documents.Zip(store, await BodyAsync<string[]>(request)) is { } zip
                ? Results.File(zip, "application/zip", "documents.zip")
                : Error(StatusCodes.Status404NotFound, "Eine Dokumentversion wurde nicht gefunden."));
            api.MapPost("/documentVersion/sharelink", async (HttpRequest request) =>
            {
                var ids = (await BodyAsync<ShareDocumentsRequest>(request)).DocumentVersionIds;
                return store.Get("documentVersion", ids).Count == ids.Count ? Json(true) : Error(StatusCodes.Status404NotFound, "Eine Dokumentversion wurde nicht gefunden.");
            });
            api.MapPost("/defaultRoleDefinitions", (HttpContext context) => Json(new[] { ("Administrator", true), ("Mitglied", false) }.Select(role =>
            {
                var id = Guid.NewGuid().ToString("N");
                return store.Create("roleDefinition", JObject.FromObject(new { Id = id, RoleId = id, RoleName = role.Item1, IsAdmin = role.Item2 }), SessionOf(context));
            }).ToList()));
            api.MapPost("/export/{format}/{projectId}", async (HttpRequest request, string format, string projectId)
                => Results.Text(Documents.Export(store, format, projectId, await BodyAsync<ExportFilterDto>(request))));
            api.MapGet("/activities/export/{projectId}/{utcOffsetHours}", (string projectId, string utcOffsetHours)
                => Results.Text(Documents.ExportActivities(store, projectId, double.Parse(utcOffsetHours.Replace(',', '.'), CultureInfo.InvariantCulture))));

            api.MapGet("/{collection}/project/{projectId}", (string collection, string projectId) => Json(store.Query(collection, $"projectId eq '{projectId}'")));
            api.MapGet("/{collection}", (HttpRequest request, string collection) =>
            {
                var filter = request.Query["filter"].FirstOrDefault() ?? request.Query["$filter"].FirstOrDefault();
                try
                {
                    return Json(store.Query(collection, filter));
                }
                catch (FormatException ex)
                {
                    return Error(StatusCodes.Status400BadRequest, ex.Message);
                }
            });
            api.MapGet("/{collection}/{ids}", (string collection, string ids) =>
            {
                var items = store.Get(collection, ids.Split(','));
                if (!s_singleCollections.Contains(collection))
                {
                    return Json(items);
                }

                return items.Count == 1 ? Json(items[0]) : Error(StatusCodes.Status404NotFound, $"{collection} {ids} wurde nicht gefunden.");
            });
            api.MapPost("/{collection}", async (HttpContext context, string collection)
                => ForEach(await BodyAsync<JToken>(context.Request), item => store.Create(collection, item, SessionOf(context))));
            api.MapMethods("/{collection}", new[] { "PUT", "PATCH" }, async (HttpContext context, string collection)
                => ForEach(await BodyAsync<JToken>(context.Request), item => store.Update(collection, item, SessionOf(context))));
            api.MapPut("/{collection}/{part}", async (HttpContext context, string collection)
                => ForEach(await BodyAsync<JToken>(context.Request), item => store.Update(collection, item, SessionOf(context))));
            api.MapDelete("/{collection}", async (HttpContext context, string collection)
                => Json((await BodyAsync<string[]>(context.Request)).Select(id => store.Delete(collection, id, SessionOf(context))).ToList().All(deleted => deleted != null)));
            // BaseApiService reads this answer's body as an HttpResponseMessage: its status tells
            // whether the item was deleted.
            api.MapDelete("/{collection}/{id}", (HttpContext context, string collection, string id)
                => Json(new { StatusCode = store.Delete(collection, id, SessionOf(context)) != null ? StatusCodes.Status200OK : StatusCodes.Status404NotFound }));

            return app;
        }

        private static Session SessionOf(HttpContext context) => (Session)context.Items[nameof(Session)];

        private static string Bearer(HttpContext context)
        {
            var header = context.Request.Headers.Authorization.ToString();
            return header.StartsWith("Bearer ", StringComparison.OrdinalIgnoreCase) ? header.Substring(7) : context.Request.Query["access_token"].FirstOrDefault();
        }

        private static IResult Revoke(Store store, HttpContext context)
        {
            store.Revoke(Bearer(context));
            return Results.Ok();
        }

        private static async Task<T> BodyAsync<T>(HttpRequest request)
        {
            using var reader = new StreamReader(request.Body);
            return JsonConvert.DeserializeObject<T>(await reader.ReadToEndAsync());
        }

        /// <summary>
        /// The files of a multipart form, or the whole body as one file.
        /// </summary>
        private static async Task<IReadOnlyList<(string name, byte[] bytes)>> FilesAsync(HttpRequest request)
        {
            var files = new List<(string name, byte[] bytes)>();
            if (!request.HasFormContentType)
            {
                using var body = new MemoryStream();
                await request.Body.CopyToAsync(body);
                files.Add(("upload", body.ToArray()));
                return files;
            }

            foreach (var file in (await request.ReadFormAsync()).Files)
            {
                using var content = new MemoryStream();
                await file.CopyToAsync(content);
                files.Add((file.FileName, content.ToArray()));
            }

            return files;
        }

        private static async Task<string> AddFileAsync(Store store, HttpRequest request)
        {
            var (name, bytes) = (await FilesAsync(request))[0];
            return store.AddFile(name, bytes);
        }

        /// <summary>
        /// A list body gives a list back, one object gives one object; an item that is not found
        /// answers 404.
        /// </summary>
        private static IResult ForEach(JToken body, Func<JObject, JObject> action)
        {
            var results = (body is JArray list ? list.Cast<JObject>() : new[] { (JObject)body }).Select(action).ToList();
            if (results.Contains(null))
            {
                return Error(StatusCodes.Status404NotFound, "Ein Eintrag wurde nicht gefunden.");
            }

            return body is JArray ? Json(results) : Json(results[0]);
        }

        private static IResult Json(object value) => Results.Content(JsonConvert.SerializeObject(value), "application/json");

        private static IResult Error(int statusCode, string message)
            => Results.Content(JsonConvert.SerializeObject(new ErrorDto { TranslatedMessage = message }), "application/json", statusCode: statusCode);
    }
}
