using System;
using System.Collections.Generic;
using System.Numerics;
using MessagePack;
using Cyritor.Shared.Descriptors;
using Cyritor.Shared.Interfaces;
using Cyritor.Shared.Interfaces.Dto;

namespace Cyritor.Shared.Issues
{
    /// <summary>
    /// Entspricht dem <see cref="Issue"/> wird für den request genutzt
    /// </summary>
    [MessagePackObject]
    public class IssueDto : IGetDto, ICacheable
    {
        /// <summary>
        /// Eindeutige Id der <see cref="Issue"/>
        /// </summary>
        [Key(0)]
        public string Id { get; set; }

        /// <summary>
        /// Unique timestamp of last update in the issue. If the timestamp does not match the current issue, the update is invalid.
        /// </summary>
        [Key(1)]
        public DateTime TimeStamp { get; set; }

        /// <summary>
        /// Titel des Vorgangs.
        /// </summary>
        [Key(2)]
        public string Title { get; set; }
        /// <summary>
        /// Id des Erstellers.
        /// </summary>
        [Key(3)]
        public string CreateAuthorId { get; set; }
        /// <summary>
        /// Ids der zugewiesenen Personen.
        /// </summary>
        [Key(4)]
        public IEnumerable<string> AssignedCollaboratorIds { get; set; }
        /// <summary>
        /// Id des Prüfers.
        /// </summary>
        [Key(5)]
        public string ReviewerId { get; set; }
        /// <summary>
        /// Erstellungsdatum des Vorgangs.
        /// </summary>
        [Key(6)]
        public DateTime CreationDate { get; set; }
        /// <summary>
        /// Letztes Bearbeitungsdatum des Vorgangs.
        /// </summary>
        [Key(7)]
        public DateTime EditDate { get; set; }
        /// <summary>
        /// Fälligkeitsdatum des Vorgangs.
        /// </summary>
        [Key(8)]
        public DateTime? DueDate { get; set; }
        /// <summary>
        /// Ort des Vergangs im Raum.
        /// </summary>
        [Key(9)]
        public Vector3? Hint { get; set; }
        /// <summary>
        /// Beschreibung des Vorgangs.
        /// </summary>
        [Key(10)]
        public string Description { get; set; }
        /// <summary>
        /// Disziplinen des Vorgangs.
        /// </summary>
        [Key(11)]
        public List<string> Disciplines { get; set; }
        /// <summary>
        /// Ids der IFC-Dateien, auf welche sich der Vorgang bezieht.
        /// </summary>
        [Key(12)]
        public List<string> Models { get; set; }
        /// <summary>
        /// Ids der Kommentare, die diesem Vorgang zugewiesen sind.
        /// </summary>
        [Key(13)]
        public IReadOnlyList<string> CommentIds { get; set; }
        /// <summary>
        /// Ersteller des Vorgangs.
        /// </summary>
        [Key(14)]
        public CollaboratorDto CreateAuthor { get; set; }
        /// <summary>
        /// Personen, die auf diesen Vorgang zugewiesen sind.
        /// </summary>
        [Key(15)]
        public IReadOnlyList<CollaboratorDto> AssignedUsers { get; set; }
        /// <summary>
        /// Person, die den Vorgang zuletzt bearbeitet hat.
        /// </summary>
        [Key(16)]
        public CollaboratorDto EditAuthor { get; set; }
        /// <summary>
        /// Prüfer der den Vorgang prüfen soll. (wird von ASviz aktuell nicht genutzt)
        /// </summary>
        [Key(17)]
        public CollaboratorDto Reviewer { get; set; }
        /// <summary>
        /// Ids der Etagen, auf die sich der Vorgang bezieht.
        /// </summary>
        [Key(18)]
        public IReadOnlyList<string> Floors { get; set; }
        /// <summary>
        /// Ids der Gebäude, auf die sich der Vorgang bezieht.
        /// </summary>
        [Key(19)]
        public IReadOnlyList<string> Buildings { get; set; }
        /// <summary>
        /// Ids der Viewpoints, die diesem Vorgang zugewiesen sind.
        /// </summary>
        [Key(20)]
        public IReadOnlyList<string> ViewpointIds { get; set; }

        /// <summary>
        /// Quelle des Vorgangs. Erlaubte Werte sind:
        /// 
        /// - null
        /// - anfrage
        /// - mangel
        /// - genehmigung
        /// - risiko
        /// - aufgabe
        /// - nacharbeit
        /// - momentaugnahme
        /// </summary>
        [Key(21)]
        public string Source { get; set; }
        /// <summary>
        /// Id des Projekts, vom dem der Vorgang kommt.
        /// (DMS-Projektid)
        /// </summary>
        [Key(22)]
        public string ProjectId { get; set; }
        /// <summary>
        /// Ids der IFC-Komponenten, auf die sich der Vorgang bezieht.
        /// </summary>
        [Key(23)]
        public IReadOnlyList<string> LinkedComponentsGlobalIds { get; set; }
        /// <summary>
        /// Ids der verlinkten Dokumente.
        /// </summary>
        [Key(24)]
        public IReadOnlyList<string> LinkedDocumentVersionIds { get; set; }
        /// <summary>
        /// Id des IssueLogs
        /// </summary>
        [Key(25)]
        public string IssueLogId { get; set; }
        /// <summary>
        /// Ids der benutzerdefinierten Disziplin Metadaten
        /// </summary>
        [Key(26)]
        [Obsolete("will contain the same values as Disciplines")]
        public IReadOnlyList<string> CustomDisciplineMetaDataIds { get; set; }
        /// <summary>
        /// Ids der benutzerdefinierten Stockwerke-Metadaten
        /// </summary>
        [Key(27)]
        [Obsolete("will contain the same values as Floors")]
        public IReadOnlyList<string> CustomFloorMetaDataIds { get; set; }
        /// <summary>
        /// Ids der benutzerdefinierten Gebäude-Metadaten
        /// </summary>
        [Key(28)]
        [Obsolete("will contain the same values as Buildings")]
        public IReadOnlyList<string> CustomBuildingMetaDataIds { get; set; }
        /// <summary>
        /// Die Tags des Vorgangs
        /// </summary>
        [Key(29)]
        public IReadOnlyList<string> Tags { get; set; } 
        /// <summary>
        /// With integer keys MessagePack writes this object as an array indexed by key. Keys 33, 36
        /// and 46 are used by no member here, but they still occupy nil slots. Existing numbers
        /// must stay fixed. The obsolete members at keys 26 to 28 keep their slots for as long as
        /// any peer reads them. This map is keyed by string and holds one id list per entry; a null
        /// map and an empty map are different values.
        /// </summary>
        [Key(30)]
        public Dictionary<string, IReadOnlyList<string>> ModelFileComponentIds { get; set; }
        /// <summary>
        /// Startdatum der Vorgangs.
        /// </summary>
        [Key(31)]
        public DateTime? StartingDate { get; set; }
        /// <summary>
        /// Ziel des Vorgangs in Tagen.
        /// </summary>
        [Key(32)]
        public int? DurationDays { get; set; }
        /// <summary>
        /// Arbeitsphase des Vorgangs
        /// </summary>
        [Key(34)]
        public string WorkPhase { get; set; }
        /// <summary>
        /// Sichtbarkeit des Vorgangs
        /// </summary>
        [Key(35)]
        public IssueVisibility Visibility { get; set; }

        /// <summary>
        /// Ids der verlinkten Emails.
        /// </summary>
        [Key(37)]
        public IReadOnlyList<string> LinkedEmailIds { get; set; }

        /// <summary>
        /// Id des Superior-Issues
        /// </summary>
        [Key(38)]
        public string ParentId { get; set; }
        
        /// <summary>
        /// Ids der Subordinate-Issues
        /// </summary>
        [Key(39)]
        public IReadOnlyList<string> ChildrenIds { get; set; }
        /// <summary>
        /// Status des Vorgangs.
        /// </summary>
        [Key(40)]
        public string IssueStatus { get; set; }
        /// <summary>
        /// Typ des Vorgangs
        /// </summary>
        [Key(41)]
        public string IssueType { get; set; }
        /// <summary>
        /// Priorität des Vorgangs
        /// </summary>
        [Key(42)]
        public string IssuePriority { get; set; }
        /// <summary>
        /// Eindeutige Vorgangsnummer
        /// </summary>
        [Key(43)]
        public int IssueNumber { get; set; }
        /// <summary>
        /// Id des Thumbnail-Bildes
        /// </summary>
        [Key(44)]
        public string ThumbnailImageId { get; set; }
        /// <summary>
        /// Erlaubte Personengruppen für den Vorgang.
        /// </summary>
        [Key(45)]
        public IReadOnlyList<string> AllowedCollaboratorGroups { get; set; }

        /// <summary>
        /// The label members travel next to the plain IssueStatus, IssueType and IssuePriority
        /// strings. Both forms are serialized independently, and nothing in this class keeps a
        /// label in step with its string.
        /// </summary>
        [Key(47)]
        public LabelDto IssueStatusLabel { get; set; }

        /// <summary>
        /// Sent alongside IssueType; a reader cannot assume one is set because the other is.
        /// </summary>
        [Key(48)]
        public LabelDto IssueTypeLabel { get; set; }

        /// <summary>
        /// Sent alongside IssuePriority, with no link enforced between the two.
        /// </summary>
        [Key(49)]
        public LabelDto IssuePriorityLabel { get; set; }

        /// <summary>
        /// TagLabels is a mutable List, while Tags is read-only. They are separate members, so
        /// their lengths and order are not tied together.
        /// </summary>
        [Key(50)]
        public List<LabelDto> TagLabels { get; set; }
    }
}
