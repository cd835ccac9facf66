/*
 * Holds on/off flags and interval choices separately for document emails and issue emails,
 * serialized with MessagePack.
 */
using MessagePack;
using Cyritor.Shared.Email;

namespace Cyritor.Shared
{
    [MessagePackObject]
    public class EmailSettingsDto
    {
        [Key(0)]
        public bool DocEmailEnabled { get; set; }
        [Key(1)]
        public EmailIntervalType DocEmailInterval { get; set; }
        [Key(2)]
        public bool IssueEmailEnabled { get; set; }
        [Key(3)]
        public EmailIntervalType IssueEmailInterval { get; set; }
    }
}
