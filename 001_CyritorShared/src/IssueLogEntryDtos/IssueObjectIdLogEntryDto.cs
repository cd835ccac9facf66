using MessagePack;
using Cyritor.Shared.Issues;

namespace Cyritor.Shared.IssueLogEntryDtos
{
    /// <summary>
    /// Eintrag für Löschen und Hinzufügen eines Obtektes
    /// </summary>
    [MessagePackObject]
    public class IssueObjectIdLogEntryDto : IssueLogEntryDto
    {
        /// <summary>
        /// die Id des alten Wertes vor dem Updgrade
        /// </summary>
        [Key(3)]
        public string OldValue { get; set; }
        /// <summary>
        /// die Id des neuen Wertes vor dem Updgrade
        /// </summary>
        [Key(4)]
        public string NewValue { get; set; }
    }
}
