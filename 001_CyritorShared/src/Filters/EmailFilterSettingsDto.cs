/*
 * Email filter criteria: subject, body, sender, recipient and author lists, tag ids, and creation
 * and edit dates. No field has a default, so a new filter has every criterion null. Keys start at
 * 1.
 */
using System;

using MessagePack;

using Cyritor.Shared.Attributes;

namespace Cyritor.Shared.Filters
{
    [MessagePackObject]
    public class EmailFilterSettingsDto
    {
        [Key(1)]
        public string Subject { get; set; }

        [Key(2)]
        public DateTime? CreationDate { get; set; }

        [Key(3)]
        public string From { get; set; }

        [Key(4)]
        public string[] To { get; set; }

        [Key(5)]
        public string[] Cc { get; set; }

        [Key(6)]
        public string EmailBody { get; set; }

        [Key(7)]
        public string[] TagIds { get; set; }

        [Key(8)]
        public DateTime? EditDate { get; set; }

        [Key(9)]
        public string[] CreatedBy { get; set; }

        [Key(10)]
        public string[] Recipient { get; set; }
    }
}
