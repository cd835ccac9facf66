using MessagePack;
using Cyritor.Shared.Issues;

namespace Cyritor.Shared.IssueLogEntryDtos;

/// <summary>
/// New value at key 3 and old value at 4, matching the status and priority entries but not
/// DescriptorLogEntryDto.
/// </summary>
[MessagePackObject]
public class IssueTypeUpdateLogEntryDto : IssueLogEntryDto
{
    /// <summary>
    /// Der neue Vorgangstyp
    /// </summary>
    [Key(3)]
    public string NewValue { get; set; }

    /// <summary>
    /// Der alte Vorgangstyp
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
