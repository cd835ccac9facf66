using MessagePack;
using Cyritor.Shared.Interfaces;

namespace Cyritor.Shared.IssueLogEntryDtos;

/// <summary>
/// Display names sit at keys 3 and 4 and ids at 5 and 6, after the three base keys.
/// </summary>
[MessagePackObject]
public class DescriptorLogEntryDto : IssueLogEntryDto
{
    /// <summary>
    /// Name des alten Werts
    /// </summary>
    [Key(3)]
    public string OldValue { get; set; }

    /// <summary>
    /// Name des neuen Werts
    /// </summary>
    [Key(4)]
    public string NewValue { get; set; }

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
