using System;
using System.Collections.Generic;
using MessagePack;
using Cyritor.Shared.Issues;

namespace Cyritor.Shared.IssueLogEntryDtos
{
    /// <summary>
    /// The lists hold strings rather than ids. Either side may be null, and nothing here compares
    /// them.
    /// </summary>
    [MessagePackObject]
    public class IssueStringListLogEntryDto : IssueLogEntryDto
    {
        /// <summary>
        /// Die String-Liste vor der Änderung
        /// </summary>
        [Key(3)]
        public IReadOnlyList<string> OldValue { get; set; }

        /// <summary>
        /// Die String-liste nach der änderung
        /// </summary>
        [Key(4)]
        public IReadOnlyList<string> NewValue { get; set; }
    }
}
