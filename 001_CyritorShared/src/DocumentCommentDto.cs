/*
 * Holds a comment on one document version with its text, creation date, embedded creator record
 * and removal flag, as a cacheable MessagePack object.
 */
using System;
using MessagePack;
using Cyritor.Shared.Interfaces;
using Cyritor.Shared.Interfaces.Dto;

namespace Cyritor.Shared
{
    [MessagePackObject]
    public class DocumentCommentDto : IGetDto, ICacheable
    {
        [Key(0)]
        public string Id { get; set; }
        [Key(1)]
        public DateTime TimeStamp { get; set; }
        [Key(2)]
        public string DocumentVersionId { get; set; }
        [Key(3)]
        public string Text { get; set; }
        [Key(4)]
        public DateTime CreationDate { get; set; }
        /// <summary>
        /// Embeds the full collaborator record rather than just an id.
        /// </summary>
        [Key(5)]
        public CollaboratorDto Creator { get; set; }
        [Key(6)]
        public bool IsRemoved { get; set; }
    }
}
