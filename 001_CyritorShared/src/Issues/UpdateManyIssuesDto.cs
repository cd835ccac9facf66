using System;
using System.Collections.Generic;
using MessagePack;
using Cyritor.Shared.Classes;

namespace Cyritor.Shared.Issues;

/// <summary>
/// Bulk edit of several issues; each updatable member is wrapped in PropertyUpdate rather than sent
/// as a raw value. Keys 2, 17 and 18 are unassigned and go out as nil slots in the MessagePack
/// array, so do not renumber the rest. AddTags is a nullable bool with three states: true, false
/// and not set.
/// </summary>
[MessagePackObject]
public class UpdateManyIssuesDto
{
    /// <summary>
    /// List of IssueIds.
    /// To update all issues, do not set SelectedIds!
    /// </summary>
    [Key(0)]
    public IReadOnlyList<string> Ids { get; set; }

    /// <summary>
    /// Timestamps of last update from true update request. If the timestamp does not match the current issue, the update is invalid.
    /// </summary>
    [Key(1)]
    public DateTime TimeStamp { get; set; }
    

    #region Updateable Props

    /// <summary>
    /// StartingDate des Vorgangs.
    /// </summary>
    [Key(3)]
    public PropertyUpdate<DateTime?> StartingDate { get; set; }
    /// <summary>
    /// DueDate des Vorgangs.
    /// </summary>
    [Key(4)]
    public PropertyUpdate<DateTime?> DueDate { get; set; }
    /// <summary>
    /// Disziplinen des Vorgangs.
    /// </summary>
    [Key(5)]
    public PropertyUpdate<IReadOnlyList<string>> Disciplines { get; set; }
    /// <summary>
    /// Ids der Gebäude des Vorgangs.
    /// </summary>
    [Key(6)]
    public PropertyUpdate<IReadOnlyList<string>> Buildings { get; set; }
    /// <summary>
    /// Ids der Stockwerke des Vorgangs.
    /// </summary>
    [Key(7)]
    public PropertyUpdate<IReadOnlyList<string>> Floors { get; set; }
    /// <summary>
    /// Ids der Tags des Vorgangs.
    /// </summary>
    [Key(8)]
    public PropertyUpdate<IReadOnlyList<string>> Tags { get; set; }
    /// <summary>
    /// Tags die hinzugefügt oder entfernt werden sollen?
    /// </summary>
    [Key(9)]
    public bool? AddTags { get; set; }

    /// <summary>
    /// Arbeitsphase des Vorgangs
    /// </summary>
    [Key(10)]
    public PropertyUpdate<string> WorkPhase { get; set; }
    /// <summary>
    /// Sichtbarkeit des Vorgangs.
    /// </summary>
    [Key(11)]
    public PropertyUpdate<IssueVisibility> Visibility { get; set; }
    /// <summary>
    /// Erlaubte Personengruppen für den Vorgang.
    /// </summary>
    [Key(12)]
    public PropertyUpdate<IReadOnlyList<string>> AllowedCollaboratorGroups { get; set; }
    /// <summary>
    /// Status des Vorgangs.
    /// </summary>
    [Key(13)]
    public PropertyUpdate<string> Status { get; set; }
    /// <summary>
    /// Typ des Vorhangangs.
    /// </summary>
    [Key(14)]
    public PropertyUpdate<string> Type { get; set; }
    /// <summary>
    /// Priorität des Vorgangs.
    /// </summary>
    [Key(15)]
    public PropertyUpdate<string> Priority { get; set; }
    /// <summary>
    /// Übergeordneter Vorgang des Vorgangs.
    /// </summary>
    [Key(16)]
    public PropertyUpdate<string> ParentId { get; set; }
    /// <summary>
    /// Ids der zugewiesenen Benutzer des Vorgangs.
    /// </summary>
    [Key(19)]
    public PropertyUpdate<IReadOnlyList<string>> AssignedCollaboratorIds { get; set; }
    /// <summary>
    /// Id des Prüfers des Vorgangs.
    /// </summary>
    [Key(20)]
    public PropertyUpdate<string> ReviewerId { get; set; }
    /// <summary>
    /// Ids der verlinkten Emails zum Vorgang.
    /// </summary>
    [Key(21)]
    public PropertyUpdate<IReadOnlyList<string>> LinkedEmailIds { get; set; }

    #endregion
}
