/*
 * Groups the document, email and issue filters in one object. Each starts null, and keys start at
 * 1.
 */
using MessagePack;

using Cyritor.Shared.Attributes;

namespace Cyritor.Shared.Filters
{
    [MessagePackObject]
    public class FilterSettingsDto
    {
        [Key(1)]
        public DocumentFilterSettingsDto DocumentFilter { get; set; }

        [Key(2)]
        public EmailFilterSettingsDto EmailFilter { get; set; }

        [Key(3)]
        public IssueFilterSettingsDto IssueFilter { get; set; }
    }
}
