using System;
using System.Collections.Generic;
using MessagePack;
using Cyritor.Shared.Enums;
using Cyritor.Shared.Interfaces;
using Cyritor.Shared.Interfaces.Dto;

namespace Cyritor.Shared
{
    /// <summary>
    /// Serialized with integer keys, so each Key number is the field's position for both client and
    /// server. Changing a number breaks reading data written by the other side.
    /// </summary>
    [MessagePackObject]
    public class ActivityDto : IGetDto, ICacheable
    {
        [Key(0)]
        public string Id { get; set; }
        [Key(1)]
        public DateTime TimeStamp { get; set; }

        /// <remarks>
        /// Für eine zu <see cref="IssueDto"/> gehörende <see cref="ActivityDto"/> ist dies typischerweise die Benutzer-Id;
        /// für eine zu <see cref="DocumentDto"/> gehörende <see cref="ActivityDto"/> ist dies die Versions-Id.
        /// </remarks>
        [Key(2)]
        public string ActorId { get; set; }

        [Key(3)]
        public ActivityType Type { get; set; }
        [Key(4)]
        public IReadOnlyList<string> Args { get; set; }
        [Key(5)]
        public DateTime CreationDate { get; set; }
        /// <summary>
        /// Nur gefüllt, wenn <see cref="ActorId"/> nicht eindeutig ist
        /// (also z.B. bei E-Mail Tasks)
        /// </summary>
        [Key(6)]
        public string ExternalActorEmail { get; set; }
    }
}
