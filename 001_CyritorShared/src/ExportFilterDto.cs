/*
 * Bundles filter lists for an export.
 */
using System.Collections.Generic;
using MessagePack;

namespace Cyritor.Shared
{
    [MessagePackObject]
    public class ExportFilterDto
    {
        [Key(0)]
        public IReadOnlyList<FilterDto> IssueFilterDtos { get; set; }

        /// <summary>
        /// Marked obsolete, so any use raises a compiler warning, but key 1 stays in the layout.
        /// </summary>
        [Key(1)]
        [System.Obsolete]
        public IReadOnlyList<FilterDto> DocumentFilterDtos { get; set; }
    }
}
