/*
 * Joins path segments with exactly one slash at each boundary. It adds or strips a single leading
 * slash on each segment, depending on whether the text so far ends with one.
 */
using System.Text;

namespace Cyritor.Shared.Helper
{
    public static class Url
    {
        public static string Combine(params string[] paths)
        {
            if (paths.Length == 0)
            {
                return string.Empty;
            }

            if (paths.Length == 1)
            {
                return paths[0];
            }

            var builder = new StringBuilder(paths[0]);
            var lastEndsWithDash = paths[0].EndsWith("/");

            for (var i = 1; i < paths.Length; i++)
            {
                string path;
                // Example: Combine("api/", "/v1", "x") appends "v1", then "/x", giving "api/v1/x".
                // No segments yields an empty string, and a single segment is returned unchanged.
                if (lastEndsWithDash)
                    path = paths[i].StartsWith("/") ? paths[i].Substring(1) : paths[i];
                else
                    path = paths[i].StartsWith("/") ? paths[i] : "/" + paths[i];

                lastEndsWithDash = path.EndsWith("/");
                builder.Append(path);
            }

            return builder.ToString();
        }
    }
}
