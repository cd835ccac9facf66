/*
 * Describes one attachment of an inbox email by id, name, content type, length and file id, with
 * string fields defaulting to empty.
 */
using MessagePack;
using Cyritor.Shared.Enums;

namespace Cyritor.Shared
{
    [MessagePackObject]
    public class InboxEmailAttachmentDto
    {
        [Key(0)]
        public string Id { get; set; } = string.Empty;
        [Key(1)]
        public string Name { get; set; } = string.Empty;
        [Key(2)]
        public string ContentType { get; set; } = string.Empty;
        /// <summary>
        /// Stored as a double, not an integer type.
        /// </summary>
        [Key(3)]
        public double ContentLength { get; set; }

        /// <summary>
        /// To differentiate between "TEXT/CALENDAR" and "ICAL" type Attachements
        /// </summary>
        [Key(4)]
        public FileType Type { get; set; }
        /// <summary>
        /// Defaults to empty like the other ids.
        /// </summary>
        [Key(5)]
        public string FileId { get; set; } = string.Empty;
    }
}
