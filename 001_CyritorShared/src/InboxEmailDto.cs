/*
 * Carries one received email with its addresses, subject, body and attachments, plus tag ids and
 * linked issue ids, serialized with MessagePack.
 */
using System;
using System.Collections.Generic;
using MessagePack;
using Cyritor.Shared.Interfaces;
using Cyritor.Shared.Interfaces.Dto;

namespace Cyritor.Shared
{
    [MessagePackObject]
    public class InboxEmailDto
    {
        /// <summary>
        /// Id, sender, recipients, body and subject default to empty strings or arrays, while
        /// Attachments, TagIds and LinkedIssueIds have no default and stay null until set.
        /// </summary>
        [Key(0)]
        public string Id { get; set; } = string.Empty;
        [Key(1)]
        public DateTime CreationDate { get; set; }
        [Key(2)]
        public string From { get; set; } = string.Empty;
        [Key(3)]
        public string[] To { get; set; } = Array.Empty<string>();
        [Key(4)]
        public string[] Cc { get; set; } = Array.Empty<string>();
        [Key(5)]
        public string EmailBody { get; set; } = string.Empty;
        [Key(6)]
        public string Subject { get; set; } = string.Empty;
        [Key(7)]
        public IReadOnlyList<InboxEmailAttachmentDto> Attachments { get; set; }
        [Key(8)]
        public string[] TagIds { get; set; }
        /// <summary>
        /// Nullable, unlike CreationDate, so an edit date can be absent.
        /// </summary>
        [Key(9)]
        public DateTime? EditDate { get; set; }
        [Key(10)]
        public string[] LinkedIssueIds { get; set; }
    }
}
