using MessagePack;
using Cyritor.Shared.Issues;

namespace Cyritor.Shared.IssueLogEntryDtos
{
    /// <summary>
    /// Adds the status id at key 5, after the two keys of IssueDocumentLinkLogEntryDto.
    /// </summary>
    [MessagePackObject]
    public class IssueDocumentLinkedLogEntryDto : IssueDocumentLinkLogEntryDto
    {
        /// <summary>
        /// Id des zum Verlinkungszeitpunkt gesetzen Status
        /// </summary>
        [Key(5)]
        public string StatusId { get; set; }
    }
}
