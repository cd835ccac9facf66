using MessagePack;
using Cyritor.Shared.Issues;

namespace Cyritor.Shared.IssueLogEntryDtos
{
    /// <summary>
    /// Visibility is logged as strings here, while IssueDto carries it as IssueVisibility.
    /// </summary>
    [MessagePackObject]
    public class IssueVisibilityUpdateLogEntryDto : IssueLogEntryDto
    {
        /// <summary>
        /// Die alte Sichtbarkeit vor der Änderung
        /// </summary>
        [Key(3)]
        public string OldValue { get; set; }

        /// <summary>
        /// Die neue Sichtbarkeit
        /// </summary>
        [Key(4)]
        public string NewValue { get; set; }
    }
}
