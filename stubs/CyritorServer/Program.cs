// Stand-in Cyritor server: a small in-memory replacement of the Cyritor API for the example and
// the tests, not the real service. It answers JSON under /api and serves only what Cyritor.Shared
// calls. Sign-in is a plain stand-in: tokens are random strings with an expiry, no real security.
using System.Reflection;
using client_dtos.Dtos;
using Cyritor.Shared;
using Cyritor.Shared.Auth;
using Cyritor.Shared.Classes;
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
            var store = Store.Load(Path.Combine(AppContext.BaseDirectory, "seed.json"));
            var app = builder.Build();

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
                => ForEach(await BodyAsync<JToken>(context.Request), item => store.Create(collection, item, SessionOf(context).UserId)));
            api.MapMethods("/{collection}", new[] { "PUT", "PATCH" }, async (HttpRequest request, string collection)
                => ForEach(await BodyAsync<JToken>(request), item => store.Update(collection, item)));
            api.MapPut("/{collection}/{part}", async (HttpRequest request, string collection)
                => ForEach(await BodyAsync<JToken>(request), item => store.Update(collection, item)));
            api.MapDelete("/{collection}", async (HttpRequest request, string collection)
                => Json((await BodyAsync<string[]>(request)).Select(id => store.Delete(collection, id)).ToList().All(deleted => deleted)));
            // BaseApiService reads this answer's body as an HttpResponseMessage: its status tells
            // whether the item was deleted.
            api.MapDelete("/{collection}/{id}", (string collection, string id)
                => Json(new { StatusCode = store.Delete(collection, id) ? StatusCodes.Status200OK : StatusCodes.Status404NotFound }));

            return app;
        }

        private static Session SessionOf(HttpContext context) => (Session)context.Items[nameof(Session)];

        private static string Bearer(HttpContext context)
        {
            var header = context.Request.Headers.Authorization.ToString();
            return header.StartsWith("Bearer ", StringComparison.OrdinalIgnoreCase) ? header.Substring(7) : null;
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
