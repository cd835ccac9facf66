using System.Collections.Generic;
using MessagePack;
using Cyritor.Shared.Issues;

namespace Cyritor.Shared.IssueLogEntryDtos
{
    /// <summary>
    /// Logeintrag für Objekten (Vorgänge, Anmerkungen, Benutzer etc) mit Liste von strings die als ID genutzt werden
    /// </summary>
    [MessagePackObject]
    public class IssueObjectIdListLogEntryDto : IssueLogEntryDto
    {
        /// <summary>
        /// Die Liste von Ids vor dem Update.
        /// </summary>
        [Key(3)]
        public IReadOnlyList<string> OldValue { get; set; }

        /// <summary>
        /// Die Liste von Ids nach dem Update.
        /// </summary>
        [Key(4)]
        public IReadOnlyList<string> NewValue { get; set; }
    }
}
