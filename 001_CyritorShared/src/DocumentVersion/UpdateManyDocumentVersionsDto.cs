/*
 * Bulk change applied to the versions listed in Ids. Each changeable field is wrapped in the
 * generic PropertyUpdate type rather than sent as a bare value.
 */
using System;
using System.Collections.Generic;

using MessagePack;

using Cyritor.Shared.Attributes;
using Cyritor.Shared.Classes;

namespace Cyritor.Shared.DocumentVersion
{
    [MessagePackObject]
    public class UpdateManyDocumentVersionsDto
    {
        [Key(0)]
        public IReadOnlyList<string> Ids { get; set; }

        [Key(1)]
        public DateTime TimeStamp { get; set; }

        [Key(2)]
        public PropertyUpdate<IReadOnlyList<string>> DisciplineMetaDataIds { get; set; }

        [Key(3)]
        public PropertyUpdate<string> BuildingMetaDataId { get; set; }

        [Key(4)]
        public PropertyUpdate<string> WorkPhaseId { get; set; }

        [Key(5)]
        public PropertyUpdate<IReadOnlyList<string>> TagIds { get; set; }

        /// <summary>
        /// AddTags is a nullable flag kept beside TagIds, so it can be true, false or absent.
        /// </summary>
        [Key(6)]
        public bool? AddTags { get; set; }

        [Key(7)]
        public PropertyUpdate<string> DocStatusId { get; set; }

        [Key(8)]
        public PropertyUpdate<string> FloorMetaDataId { get; set; }

        [Key(9)]
        public PropertyUpdate<string> FolderId { get; set; }
    }
}
