/*
 * Reports the outcome of checking files before upload: one Result per file, each holding
 * NamingSchemeResult entries, and an AllSuccess flag computed from the per-file Success values.
 * All three classes are MessagePack objects with integer keys.
 */
using System.Collections.Generic;
using System.Linq;
using MessagePack;

namespace Cyritor.Shared
{
    [MessagePackObject]
    public class DocumentUploadPrecheckResultDto
    {
        [Key(0)]
        public IReadOnlyList<Result> PrecheckResults { get; set; } = System.Array.Empty<Result>();

        [Key(1)]
        public bool AllSuccess => !PrecheckResults.Any()
                                  || PrecheckResults.All(x => x.Success);


        [MessagePackObject]
        public class Result
        {
            /// <summary>
            /// Only FileName is set here; Success starts false and NamingSchemeResults starts
            /// empty.
            /// </summary>
            public Result(string fileName)
            {
                FileName = fileName;
            }

            [Key(0)]
            public string FileName { get; set; }
            [Key(1)]
            public List<NamingSchemeResult> NamingSchemeResults { get; set; } = new List<NamingSchemeResult>();
            [Key(2)]
            public bool Success { get; set; }
            [Key(3)]
            public int? PredictedVersion { get; set; }
            [Key(4)]
            public string ErrorType { get; set; }
            [Key(5)]
            public string PredictedNamingScheme { get; set; }
        }

        [MessagePackObject]
        public class NamingSchemeResult
        {
            [Key(0)]
            public string NamingSchemeName { get; set; }
            /// <summary>
            /// Nullable, so no error position is serialized as nil.
            /// </summary>
            [Key(1)]
            public int? ErrorPosition { get; set; }
            [Key(2)]
            public int? ErrorLength { get; set; }
            [Key(3)]
            public string ErrorType { get; set; }
            [Key(4)]
            public bool Success { get; set; }
            [Key(5)]
            public int? PredictedVersion { get; set; }
            [Key(6)]
            public string CleanFileName { get; set; }
            [Key(7)]
            public string FailedGroupName { get; set; }
        }
    }
}
