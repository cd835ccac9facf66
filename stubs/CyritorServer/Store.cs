// Stand-in Cyritor server, not the real service: the in-memory users, sign-in tokens and data
// collections behind StandInServer. Tokens are random strings with an expiry, no real security.
using System.Globalization;
using System.Security.Cryptography;
using System.Text.RegularExpressions;
using Cyritor.Shared;
using Cyritor.Shared.Auth;
using Cyritor.Shared.Classes;
using Cyritor.Shared.Descriptors;
using Cyritor.Shared.Sync;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace CyritorServer
{
    /// <summary>
    /// Store keeps each collection as a dictionary of JSON items keyed by Id, which Load fills from
    /// the Data lists of a JSON file, and one lock guards the sessions, collections and files.
    /// Query and Get return deep clones, so callers never hold a stored item. Create, Update and
    /// Delete edit an item under the lock and then call Changed outside it. When Changed finds a
    /// project id, it adds an entry to the activities collection and raises ProjectChanged. For the
    /// project collection, it also compares member ids before and after, raising MembershipChanged
    /// and UserChanged for each user who joined or left.
    /// </summary>
    public class SeedUser
    {
        public string Id { get; set; }

        public string Email { get; set; }

        public string Password { get; set; }

        /// <summary>
        /// Set for users who sign in with a second factor.
        /// </summary>
        public string TwoFactorCode { get; set; }

        public string FirstName { get; set; }

        public string LastName { get; set; }
    }

    /// <summary>
    /// What a token stands for: a user, or a user inside one opened project.
    /// </summary>
    public class Session
    {
        public string UserId { get; set; }

        public string ProjectId { get; set; }

        public DateTime Expires { get; set; }

        public bool Remember { get; set; }
    }

    public enum ChangeKind
    {
        Added,
        Updated,
        Deleted,
    }

    public class Store
    {
        private static readonly TimeSpan s_tokenLifetime = TimeSpan.FromHours(12);

        private static readonly Regex s_eqClause = new Regex(@"^(\w+) eq (?:([\w.]+))?'([^']*)'$");

        private static readonly Regex s_inClause = new Regex(@"^(\w+) in \((.*)\)$");

        /// <summary>
        /// Persist DTO members that a collection keeps under another name.
        /// </summary>
        private static readonly Dictionary<string, Dictionary<string, string>> s_renames = new(StringComparer.OrdinalIgnoreCase)
        {
            ["issue"] = new() { ["Status"] = "IssueStatus", ["Type"] = "IssueType", ["Priority"] = "IssuePriority", ["AllowedGroups"] = "AllowedCollaboratorGroups" },
        };

        private readonly object m_lock = new object();

        private readonly Dictionary<string, Session> m_sessions = new Dictionary<string, Session>();

        private readonly Dictionary<string, Dictionary<string, JObject>> m_data = new(StringComparer.OrdinalIgnoreCase);

        private readonly Dictionary<string, (string name, byte[] bytes)> m_files = new Dictionary<string, (string name, byte[] bytes)>();

        /// <summary>
        /// Raised after each change to a project's data.
        /// </summary>
        public event Action<ProjectSyncLogSummaryDto> ProjectChanged;

        /// <summary>
        /// Raised with the user, the project and whether the user was added (or removed).
        /// </summary>
        public event Action<string, string, bool> MembershipChanged;

        public event Action<string> UserChanged;

        public List<SeedUser> Users { get; set; } = new List<SeedUser>();

        public Dictionary<string, List<JObject>> Data { get; set; } = new Dictionary<string, List<JObject>>();

        public static Store Load(string path)
        {
            var store = JsonConvert.DeserializeObject<Store>(File.ReadAllText(path));
            foreach (var (name, items) in store.Data)
            {
                store.m_data[name] = items.ToDictionary(i => (string)i["Id"]);
            }

            return store;
        }

        /// <summary>
        /// An empty token, not an error, answers wrong credentials or a missing or wrong code.
        /// </summary>
        public AuthUserTokenDto Login(string mail, string password, bool remember, string twoFactorCode)
        {
            var user = Users.FirstOrDefault(u => string.Equals(u.Email, mail, StringComparison.OrdinalIgnoreCase));
            if (user == null || user.Password != password || (user.TwoFactorCode != null && user.TwoFactorCode != twoFactorCode))
            {
                return new AuthUserTokenDto();
            }

            return IssueToken(user.Id, remember);
        }

        public AuthUserTokenDto IssueToken(string userId, bool remember, string projectId = null)
        {
            var token = new AuthUserTokenDto
            {
                Bearer = Convert.ToHexString(RandomNumberGenerator.GetBytes(24)),
                IsAuthenticated = true,
                Expires = DateTime.UtcNow + s_tokenLifetime,
                Remember = remember,
            };
            lock (m_lock)
            {
                m_sessions[token.Bearer] = new Session { UserId = userId, ProjectId = projectId, Expires = token.Expires, Remember = remember };
            }

            return token;
        }

        /// <summary>
        /// Null for an unknown, revoked or expired token.
        /// </summary>
        public Session Find(string bearer)
        {
            lock (m_lock)
            {
                return bearer != null && m_sessions.TryGetValue(bearer, out var session) && session.Expires > DateTime.UtcNow ? session : null;
            }
        }

        public void Revoke(string bearer)
        {
            lock (m_lock)
            {
                m_sessions.Remove(bearer);
            }
        }

        public bool ChangePassword(string userId, ChangePasswordDto change)
        {
            var user = Users.First(u => u.Id == userId);
            lock (m_lock)
            {
                if (user.Password != change.OldPassword)
                {
                    return false;
                }

                user.Password = change.NewPassword;
            }

            UserChanged?.Invoke(userId);
            return true;
        }

        public static ValidationResult ValidatePassword(string password)
        {
            var result = new ValidationResult
            {
                HasMinimumLength = password.Length >= 8,
                IsSuperLong = password.Length >= 20,
                HasUpperCase = password.Any(char.IsUpper),
                HasLowerCase = password.Any(char.IsLower),
                HasNumber = password.Any(char.IsDigit),
                HasSymbol = password.Any(c => !char.IsLetterOrDigit(c) && !char.IsWhiteSpace(c) && !char.IsControl(c)),
                HasForbiddenSymbols = password.Any(c => char.IsWhiteSpace(c) || char.IsControl(c)),
                MinimumRulesToApply = 3,
            };
            var rules = new[] { result.HasUpperCase, result.HasLowerCase, result.HasNumber, result.HasSymbol }.Count(r => r);
            result.IsValid = result.HasMinimumLength && !result.HasForbiddenSymbols && (result.IsSuperLong || rules >= result.MinimumRulesToApply);
            return result;
        }

        public UserDto GetUser(string userId)
        {
            var user = Users.First(u => u.Id == userId);
            lock (m_lock)
            {
                return new UserDto
                {
                    Id = user.Id,
                    Email = user.Email,
                    FirstName = user.FirstName,
                    LastName = user.LastName,
                    ProjectIds = Collection("project").Values.Where(p => IsMember(p, userId)).Select(p => (string)p["Id"]).ToArray(),
                };
            }
        }

        public CollaboratorDto FindCollaborator(Func<SeedUser, bool> match)
        {
            var user = Users.FirstOrDefault(match);
            return user == null ? null : new CollaboratorDto { Id = user.Id, Email = user.Email, FirstName = user.FirstName, LastName = user.LastName };
        }

        /// <summary>
        /// A project token for a member of an existing project; null otherwise.
        /// </summary>
        public AuthUserTokenDto OpenProject(Session session, string projectId)
        {
            lock (m_lock)
            {
                if (!Collection("project").TryGetValue(projectId, out var project) || !IsMember(project, session.UserId))
                {
                    return null;
                }
            }

            return IssueToken(session.UserId, false, projectId);
        }

        public IReadOnlyList<JObject> Query(string collection, string filter)
        {
            lock (m_lock)
            {
                IEnumerable<JObject> items = Collection(collection).Values;
                foreach (var clause in (filter ?? string.Empty).Split(" and ", StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries))
                {
                    var (field, values) = ParseClause(clause);
                    items = items.Where(i => values.Contains(Text(i, field)));
                }

                return items.Select(i => (JObject)i.DeepClone()).ToList();
            }
        }

        /// <summary>
        /// The items with these ids, in their order; unknown ids are left out.
        /// </summary>
        public IReadOnlyList<JObject> Get(string collection, IEnumerable<string> ids)
        {
            lock (m_lock)
            {
                var items = Collection(collection);
                return ids.Where(items.ContainsKey).Select(id => (JObject)items[id].DeepClone()).ToList();
            }
        }

        /// <summary>
        /// Creates an item from a persist DTO; one whose Id is already there is updated instead.
        /// </summary>
        public JObject Create(string collection, JObject persist, Session session)
        {
            JObject item;
            string[] members;
            bool added;
            lock (m_lock)
            {
                var items = Collection(collection);
                var id = (string)persist["Id"];
                added = string.IsNullOrEmpty(id) || !items.ContainsKey(id);
                if (added)
                {
                    id = string.IsNullOrEmpty(id) ? NewId() : id;
                    items[id] = new JObject { ["Id"] = id, ["CreationDate"] = DateTime.UtcNow };
                }

                item = items[id];
                members = Members(item);
                Apply(collection, item, persist);
                if (added && IsProject(collection) && !Members(item).Contains(session.UserId))
                {
                    item["CollaboratorRoles"] = new JArray((item["CollaboratorRoles"] as JArray ?? new JArray()).Append(new JObject { ["CollaboratorId"] = session.UserId }));
                }
                else if (collection.Equals("processnew", StringComparison.OrdinalIgnoreCase))
                {
                    Collection("propertyassignment").TryAdd(id, new JObject { ["Id"] = id, ["PropertyAssignments"] = new JArray() });
                    Collection("propertydefinition").TryAdd(id, new JObject { ["Id"] = id, ["PropertyDefinitions"] = new JArray() });
                }

                item = (JObject)item.DeepClone();
            }

            Changed(session, collection, item, added ? ChangeKind.Added : ChangeKind.Updated, members);
            return item;
        }

        /// <summary>
        /// Applies a persist DTO to the stored item with its Id; null when there is none.
        /// </summary>
        public JObject Update(string collection, JObject persist, Session session)
        {
            JObject item;
            string[] members;
            lock (m_lock)
            {
                if (!Collection(collection).TryGetValue((string)persist["Id"] ?? string.Empty, out item))
                {
                    return null;
                }

                members = Members(item);
                Apply(collection, item, persist);
                item = (JObject)item.DeepClone();
            }

            Changed(session, collection, item, ChangeKind.Updated, members);
            return item;
        }

        /// <summary>
        /// The removed item, or null when there was none.
        /// </summary>
        public JObject Delete(string collection, string id, Session session)
        {
            JObject item;
            lock (m_lock)
            {
                if (!Collection(collection).Remove(id, out item))
                {
                    return null;
                }
            }

            Changed(session, collection, item, ChangeKind.Deleted, Members(item));
            return item;
        }

        public string AddFile(string name, byte[] bytes)
        {
            lock (m_lock)
            {
                var id = NewId();
                m_files[id] = (name, bytes);
                return id;
            }
        }

        public (string name, byte[] bytes)? GetFile(string id)
        {
            lock (m_lock)
            {
                return m_files.TryGetValue(id ?? string.Empty, out var file) ? file : null;
            }
        }

        /// <summary>
        /// A PropertyUpdate ({"Value": …}) sets its value, a plain member is copied, and a null
        /// member is left as it is.
        /// </summary>
        private static void Apply(string collection, JObject item, JObject persist)
        {
            s_renames.TryGetValue(collection, out var renames);
            foreach (var member in persist.Properties().Where(p => p.Name != "Id" && p.Value.Type != JTokenType.Null))
            {
                var value = member.Value is JObject update && update.Count == 1 && update.ContainsKey("Value") ? update["Value"] : member.Value;
                item[renames != null && renames.TryGetValue(member.Name, out var name) ? name : member.Name] = value.DeepClone();
            }

            item["EditDate"] = DateTime.UtcNow;
            item["TimeStamp"] = DateTime.UtcNow;
        }

        private static bool IsMember(JObject project, string userId) => Members(project).Contains(userId);

        private static string[] Members(JObject project)
            => (project["CollaboratorRoles"] as JArray ?? new JArray()).Select(r => (string)r["CollaboratorId"]).ToArray();

        private static bool IsProject(string collection) => collection.Equals("project", StringComparison.OrdinalIgnoreCase);

        private static string NewId() => Guid.NewGuid().ToString("N");

        /// <summary>
        /// Records an activity and reports the change to the project it belongs to: the item's
        /// project, the project itself, or the project opened by the token. A change to a
        /// project's members is reported to each user who joined or left.
        /// </summary>
        private void Changed(Session session, string collection, JObject item, ChangeKind kind, string[] membersBefore)
        {
            var id = (string)item["Id"];
            var projectId = (string)item["ProjectId"] ?? (IsProject(collection) ? id : session.ProjectId);
            if (projectId == null || collection.Equals("activities", StringComparison.OrdinalIgnoreCase))
            {
                return;
            }

            lock (m_lock)
            {
                var activityId = NewId();
                Collection("activities")[activityId] = JObject.FromObject(new
                {
                    Id = activityId,
                    ActorId = session.UserId,
                    Args = new[] { kind.ToString(), collection, id },
                    CreationDate = DateTime.UtcNow,
                    ProjectId = projectId,
                });
            }

            var entry = new ProjectSyncLogSummaryEntryDto();
            (kind == ChangeKind.Added ? entry.AddedIds : kind == ChangeKind.Updated ? entry.UpdatedIds : entry.DeletedIds).Add(id);
            ProjectChanged?.Invoke(new ProjectSyncLogSummaryDto
            {
                ProjectId = projectId,
                DataSummaryEntries = new List<ProjectSyncLogSummaryEntryDto> { entry },
                LastEventDateTime = DateTime.UtcNow,
                WasProjectUpdated = IsProject(collection) && kind == ChangeKind.Updated,
                IsProjectDeleted = IsProject(collection) && kind == ChangeKind.Deleted,
            });

            if (!IsProject(collection))
            {
                return;
            }

            var membersAfter = kind == ChangeKind.Deleted ? Array.Empty<string>() : Members(item);
            foreach (var userId in membersAfter.Except(membersBefore))
            {
                MembershipChanged?.Invoke(userId, projectId, true);
                UserChanged?.Invoke(userId);
            }

            foreach (var userId in membersBefore.Except(membersAfter))
            {
                MembershipChanged?.Invoke(userId, projectId, false);
                UserChanged?.Invoke(userId);
            }
        }

        /// <summary>
        /// Reads one clause of a filter: "field eq 'x'", "field eq Type'x'" or "field in ('x','y')".
        /// A LabelType literal is compared as the number that LabelDto.Type holds.
        /// </summary>
        private static (string field, string[] values) ParseClause(string clause)
        {
            var eq = s_eqClause.Match(clause);
            if (eq.Success)
            {
                var text = eq.Groups[3].Value;
                var value = eq.Groups[2].Value.EndsWith(".LabelType") ? ((int)Enum.Parse<LabelType>(text)).ToString(CultureInfo.InvariantCulture) : text;
                return (eq.Groups[1].Value, new[] { value });
            }

            var @in = s_inClause.Match(clause);
            if (@in.Success)
            {
                return (@in.Groups[1].Value, Regex.Matches(@in.Groups[2].Value, "'([^']*)'").Select(m => m.Groups[1].Value).ToArray());
            }

            throw new FormatException("unsupported filter clause: " + clause);
        }

        private static string Text(JObject item, string field)
            => item.GetValue(field, StringComparison.OrdinalIgnoreCase) is JValue { Value: not null } value
                ? Convert.ToString(value.Value, CultureInfo.InvariantCulture)
                : null;

        private Dictionary<string, JObject> Collection(string name)
        {
            if (!m_data.TryGetValue(name, out var items))
            {
                m_data[name] = items = new Dictionary<string, JObject>();
            }

            return items;
        }
    }
}
