/*
 * Log entry with no payload beyond time, user and type.
 */
using MessagePack;
using Cyritor.Shared.Issues;

namespace Cyritor.Shared.IssueLogEntryDtos
{
    [MessagePackObject]
    public class IssueVoidLogEntryDto : IssueLogEntryDto
    {

    }
}
