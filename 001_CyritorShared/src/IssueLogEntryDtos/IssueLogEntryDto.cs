/*
 * Defines the common base of every issue log entry: when it was written, by whom, and what kind it
 * is. Each concrete entry type is registered below as a MessagePack union, and subclasses add
 * their own fields from key 3 upward.
 */
using System;
using MessagePack;
using Cyritor.Shared.Issues;

namespace Cyritor.Shared.IssueLogEntryDtos;

/// <summary>
/// MessagePack writes the tag with each entry, so reading an IssueLogEntryDto restores the right
/// subclass. Tags must never be reused or renumbered, and a new entry type needs a fresh one.
/// </summary>
[Union(0, typeof(IssueStatusUpdateLogEntryDto))]
[Union(1, typeof(IssueDocumentLinkedLogEntryDto))]
[Union(2, typeof(IssueDocumentUpdatedLogEntryDto))]
[Union(3, typeof(IssueDateLogEntryDto))]
[Union(4, typeof(IssuePriorityUpdateLogEntryDto))]
[Union(5, typeof(IssueTypeUpdateLogEntryDto))]
[Union(6, typeof(IssueObjectIdListLogEntryDto))]
[Union(7, typeof(IssueObjectIdLogEntryDto))]
[Union(8, typeof(IssueStringLogEntryDto))]
[Union(9, typeof(IssueVoidLogEntryDto))]
[Union(10, typeof(IssueStringListLogEntryDto))]
[Union(11, typeof(IssueVisibilityUpdateLogEntryDto))]
[Union(12, typeof(DescriptorLogEntryDto))]
[MessagePackObject]
public abstract class IssueLogEntryDto
{
    /// <summary>
    /// Zeitpunkt des Eintrags
    /// </summary>
    [Key(0)]
    public DateTime CreationDate { get; set; }
    /// <summary>
    /// Id des erstellenden Benutzer
    /// </summary>
    [Key(1)]
    public string UserId { get; set; } = string.Empty;
    /// <summary>
    /// Art des Eintrags
    /// </summary>
    [Key(2)]
    public IssueLogEntryType EntryType { get; set; }
}
