using MessagePack;
using Cyritor.Shared.Issues;

namespace Cyritor.Shared.IssueLogEntryDtos;

/// <summary>
/// Unlike DescriptorLogEntryDto, NewValue has key 3 and OldValue key 4. Keys fix positions, so
/// swapping them would misread stored entries.
/// </summary>
[MessagePackObject]
public class IssuePriorityUpdateLogEntryDto : IssueLogEntryDto
{
    /// <summary>
    /// Der neue Wert;
    /// </summary>
    [Key(3)]
    public string NewValue { get; set; }
    /// <summary>
    /// Der alte Wert;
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
