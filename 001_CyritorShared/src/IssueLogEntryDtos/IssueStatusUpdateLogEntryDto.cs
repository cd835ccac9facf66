using MessagePack;
using Cyritor.Shared.Issues;

namespace Cyritor.Shared.IssueLogEntryDtos;

/// <summary>
/// Same key layout as the priority entry: new value at key 3, old value at 4, then the old and new
/// ids.
/// </summary>
[MessagePackObject]
public class IssueStatusUpdateLogEntryDto : IssueLogEntryDto
{
    /// <summary>
    /// Der neue Vorgangsstatus
    /// </summary>
    [Key(3)]
    public string NewValue { get; set; }

    /// <summary>
    /// Der alte Vorgangsstatus
    /// </summary>
    [Key(4)]
    public string OldValue { get; set; }

    /// <summary>
    /// Id des alten Werts
    /// </summary>
    [Key(5)]
    public string OldId { get; set; }

    /// <summary>
    /// Id des neuen Werts
    /// </summary>
    [Key(6)]
    public string NewId { get; set; }
}
