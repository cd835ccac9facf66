using System;
using MessagePack;
using Cyritor.Shared.Issues;

namespace Cyritor.Shared.IssueLogEntryDtos
{
    /// <summary>
    /// Both dates are nullable, so setting or clearing a date can be logged with null on one side.
    /// </summary>
    [MessagePackObject]
    public class IssueDateLogEntryDto : IssueLogEntryDto
    {
        /// <summary>
        /// Der alte Datumswert vor der Änderung
        /// </summary>
        [Key(3)]
        public DateTime? OldValue { get; set; }

        /// <summary>
        /// Der neue Datumswert nach der änderung
        /// </summary>
        [Key(4)]
        public DateTime? NewValue { get; set; }
    }
}
