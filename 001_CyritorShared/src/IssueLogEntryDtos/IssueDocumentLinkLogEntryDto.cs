/*
 * Shared base for issue log entries about a linked document version.
 */
using MessagePack;
using Cyritor.Shared.Issues;

namespace Cyritor.Shared.IssueLogEntryDtos
{
    public abstract class IssueDocumentLinkLogEntryDto : IssueLogEntryDto
    {
        /// <summary>
        /// Die Id der <see cref="DocumentVersion"/>
        /// </summary>
        [Key(3)]
        public string DocumentVersionId { get; set; }
        /// <summary>
        /// Derived entries continue at key 5, so keys 3 and 4 belong here.
        /// </summary>
        [Key(4)]
        public string IssueDocumentLinkId { get; set; }
    }
}
