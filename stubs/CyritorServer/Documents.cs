// Stand-in Cyritor server, not the real service: documents, their files and the exports, on top
// of Store. The exports are plain text computed from the stored data, not rendered documents.
using System.Globalization;
using System.IO.Compression;
using System.Text;
using Cyritor.Shared;
using Newtonsoft.Json.Linq;

namespace CyritorServer
{
    public static class Documents
    {
        /// <summary>
        /// Stores the file as the next version of the document of that name in the folder, or as
        /// the first version of a new document.
        /// </summary>
        public static (JObject document, JObject version) Upload(Store store, Session session, string projectId, string folderId, string name, byte[] bytes)
        {
            var document = Find(store, projectId, folderId, name)
                ?? store.Create("document", JObject.FromObject(new { ProjectId = projectId, FolderId = folderId, NormalizedName = name.ToLowerInvariant(), DocumentVersionIds = Array.Empty<string>() }), session);
            var versionIds = document["DocumentVersionIds"].ToObject<List<string>>();
            foreach (var previousId in versionIds)
            {
                store.Update("documentVersion", new JObject { ["Id"] = previousId, ["IsNewest"] = false }, session);
            }

            var version = store.Create("documentVersion", JObject.FromObject(new
            {
                ProjectId = projectId,
                FolderId = folderId ?? string.Empty,
                DocumentId = document["Id"],
                Name = name,
                OriginalFileName = name,
                NormalizedName = name.ToLowerInvariant(),
                FileId = store.AddFile(name, bytes),
                FileSize = bytes.LongLength,
                VersionNumber = versionIds.Count + 1,
                UploadDate = DateTime.UtcNow,
                IsNewest = true,
            }), session);
            versionIds.Add((string)version["Id"]);
            document = store.Update("document", JObject.FromObject(new { Id = document["Id"], DocumentVersionIds = versionIds }), session);
            return (document, version);
        }

        /// <summary>
        /// A name already in the folder predicts its next version, a new name version 1.
        /// </summary>
        public static DocumentUploadPrecheckResultDto Precheck(Store store, string projectId, string folderId, IEnumerable<string> names)
            => new DocumentUploadPrecheckResultDto
            {
                PrecheckResults = names.Select(name => new DocumentUploadPrecheckResultDto.Result(name)
                {
                    Success = true,
                    PredictedVersion = (Find(store, projectId, folderId, name)?["DocumentVersionIds"].Count() ?? 0) + 1,
                }).ToList(),
            };

        /// <summary>
        /// A zip archive with the file of each version, named as the version; null when an id is
        /// unknown.
        /// </summary>
        public static byte[] Zip(Store store, IReadOnlyList<string> versionIds)
        {
            var versions = store.Get("documentVersion", versionIds);
            if (versions.Count != versionIds.Count)
            {
                return null;
            }

            using var stream = new MemoryStream();
            using (var zip = new ZipArchive(stream, ZipArchiveMode.Create))
            {
                foreach (var version in versions)
                {
                    using var entry = zip.CreateEntry((string)version["Name"]).Open();
                    entry.Write(store.GetFile((string)version["FileId"]).Value.bytes);
                }
            }

            return stream.ToArray();
        }

        /// <summary>
        /// Lists the titles of the project's issues that the issue filters keep and, for a PDF,
        /// the names of the document versions that the document filters keep. A filter keeps the
        /// items whose member PropertyName equals Value, or holds it where the member is a list.
        /// </summary>
        public static string Export(Store store, string format, string projectId, ExportFilterDto filters)
        {
            var text = new StringBuilder().AppendLine($"Cyritor {format} export (stand-in) of project {projectId}");
            AppendKept(text, "Issues", store.Query("issue", $"projectId eq '{projectId}'"), filters.IssueFilterDtos, "Title");
            if (format.Equals("pdf", StringComparison.OrdinalIgnoreCase))
            {
                AppendKept(text, "Documents", store.Query("documentVersion", $"projectId eq '{projectId}'"), filters.DocumentFilterDtos, "Name");
            }

            return text.ToString();
        }

        /// <summary>
        /// One line an activity of the project: its local time for the given UTC offset, the
        /// actor's e-mail address and what was done.
        /// </summary>
        public static string ExportActivities(Store store, string projectId, double utcOffsetHours)
        {
            var text = new StringBuilder().AppendLine($"Cyritor activities export (stand-in) of project {projectId}, UTC{utcOffsetHours:+0.##;-0.##}");
            foreach (var activity in store.Query("activities", $"projectId eq '{projectId}'"))
            {
                var time = ((DateTime)activity["CreationDate"]).AddHours(utcOffsetHours).ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture);
                var actor = store.FindCollaborator(u => u.Id == (string)activity["ActorId"])?.Email;
                text.AppendLine($"{time} {actor} {string.Join(" ", activity["Args"])}");
            }

            return text.ToString();
        }

        private static JObject Find(Store store, string projectId, string folderId, string name)
            => store.Query("document", $"projectId eq '{projectId}'").FirstOrDefault(d
                => ((string)d["FolderId"] ?? string.Empty) == (folderId ?? string.Empty) && (string)d["NormalizedName"] == name.ToLowerInvariant());

        private static void AppendKept(StringBuilder text, string heading, IEnumerable<JObject> items, IEnumerable<FilterDto> filters, string member)
        {
            text.AppendLine(heading + ":");
            var kept = items.Where(item => (filters ?? Array.Empty<FilterDto>()).All(filter
                => item.GetValue(filter.PropertyName, StringComparison.OrdinalIgnoreCase) is { } value
                    && (value is JArray list ? list.Values<string>() : new[] { value.ToString() }).Contains(filter.Value, StringComparer.OrdinalIgnoreCase)));
            foreach (var item in kept)
            {
                text.AppendLine("- " + item[member]);
            }
        }
    }
}
