using System;
using MessagePack;
using Cyritor.Shared.Interfaces;
using Cyritor.Shared.Interfaces.Dto;

namespace Cyritor.Shared
{
    [MessagePackObject]
    public class CommentDto : IGetDto, ICacheable
    {
        [Key(0)]
        public string Id { get; set; }
        [Key(1)]
        public DateTime TimeStamp { get; set; }
        [Key(2)]
        public string IssueId { get; set; }
        /* Nicht für neue Kommentare an Tasks benutzen (wird hier nur noch benutzt, um sich die Felder für die beiden Autoren-Ids zu holen) */
        [Key(3)]
        public string CreateAuthorId { get; set; }
        [Key(4)]
        public string EditAuthorId { get; set; }
        [Key(5)]
        public string Text { get; set; }
        /// <summary>
        /// EditDate is a non-nullable DateTime, so an unedited comment still carries a date value,
        /// never null.
        /// </summary>
        [Key(6)]
        public DateTime CreationDate { get; set; }
        [Key(7)]
        public DateTime EditDate { get; set; }
        /// <summary>
        /// The author ids at keys 3 and 4 and the author objects at keys 8 and 9 are separate
        /// fields; nothing here keeps them in step.
        /// </summary>
        [Key(8)]
        public CollaboratorDto CreateAuthor { get; set; }
        [Key(9)]
        public CollaboratorDto EditAuthor { get; set; }
        [Key(10)]
        public bool Temp { get; set; } // Ist dieses Dto lediglich ein Zwischenstand, um eine Entity zu updaten?
    }
}
