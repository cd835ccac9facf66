using MessagePack;
using Cyritor.Shared.Issues;

namespace Cyritor.Shared.IssueLogEntryDtos
{
    /// <summary>
    /// Old value at key 3 and new value at 4, the reverse of the status, type and priority entries.
    /// </summary>
    [MessagePackObject]
    public class IssueStringLogEntryDto : IssueLogEntryDto
    {
        /// <summary>
        /// Der alte string-Wert vor der Änderung
        /// </summary>
        [Key(3)]
        public string OldValue { get; set; }

        /// <summary>
        /// Der neue String-Wert nach der änderung
        /// </summary>
        [Key(4)]
        public string NewValue { get; set; }
    }
}
