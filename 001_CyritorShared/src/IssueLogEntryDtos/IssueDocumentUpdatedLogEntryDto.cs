/*
 * Marks an updated linked document and carries only inherited fields.
 */
using MessagePack;
using Cyritor.Shared.Issues;

namespace Cyritor.Shared.IssueLogEntryDtos
{
    [MessagePackObject]
    public class IssueDocumentUpdatedLogEntryDto : IssueDocumentLinkLogEntryDto
    {
    }
}
