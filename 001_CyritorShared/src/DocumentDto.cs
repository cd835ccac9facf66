/*
 * Identifies a document by normalized name and project and lists the ids of its versions.
 */
using System.Collections.Generic;
using MessagePack;
using Cyritor.Shared.Interfaces;
using Cyritor.Shared.Interfaces.Dto;

namespace Cyritor.Shared
{
    [MessagePackObject]
    public class DocumentDto : IGetDto, ICacheable
    {
        [Key(0)]
        public string Id { get; set; }
        [Key(1)]
        public System.DateTime TimeStamp { get; set; }
        [Key(2)]
        public string NormalizedName { get; set; }
        /// <summary>
        /// Keys 3 and 5 are unused; defaults to an empty list, so a new instance has no null
        /// version list.
        /// </summary>
        [Key(4)]
        public IReadOnlyList<string> DocumentVersionIds { get; set; } = new List<string>();
        [Key(6)]
        public string ProjectId { get; set; }
    }
}
