/*
 * Describes one numbered revision: its file ids, the changed file both as an id and as an embedded
 * preview, its author, change set id, tag ids and project, as a cacheable MessagePack object.
 */
using System;
using System.Collections.Generic;
using MessagePack;
using Cyritor.Shared.Interfaces;
using Cyritor.Shared.Interfaces.Dto;

namespace Cyritor.Shared
{
    [MessagePackObject]
    public class RevisionDto : IGetDto, ICacheable
    {
        [Key(0)]
        public string Id { get; set; }
        [Key(1)]
        public DateTime TimeStamp { get; set; }
        [Key(2)]
        public IReadOnlyList<string> FileIds { get; set; }
        /// <summary>
        /// ChangedFileId and ChangedFile are separate keys; nothing here keeps them in sync.
        /// </summary>
        [Key(3)]
        public string ChangedFileId { get; set; }
        [Key(4)]
        public int Version { get; set; }
        [Key(5)]
        public DateTime CreationDate { get; set; }
        [Key(6)]
        public ModelFilePreviewDto ChangedFile { get; set; }
        [Key(7)]
        public CollaboratorDto Author { get; set; }
        [Key(8)]
        public string ChangeSetId { get; set; }
        [Key(9)]
        public IReadOnlyList<string> TagIds { get; set; }
        [Key(10)]
        public string ProjectId { get; set; }
    }
}
