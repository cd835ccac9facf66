/*
 * Issue filter criteria: text fields, status and priority ids, people, tag and metadata id lists,
 * work phase, and dates given both singly and as After/Before pairs. Reference-type criteria and
 * nullable dates start null. IssueNumber is a plain int and starts at 0.
 */
using System;
using System.Collections.Generic;

using MessagePack;

using Cyritor.Shared.Attributes;

namespace Cyritor.Shared.Filters
{
    [MessagePackObject]
    public class IssueFilterSettingsDto
    {
        [Key(1)]
        public string Title { get; set; }

        [Key(2)]
        public string Description { get; set; }

        [Key(3)]
        public DateTime? CreationDate { get; set; }

        [Key(4)]
        public DateTime? EditDate { get; set; }

        [Key(5)]
        public DateTime? DueDate { get; set; }

        [Key(6)]
        public string[] StatusIds { get; set; }

        [Key(7)]
        public string PriorityId { get; set; }

        [Key(8)]
        public string ReviewerId { get; set; }

        /// <summary>
        /// Typed as IEnumerable rather than IReadOnlyList like the other id lists. MessagePack
        /// writes it as an array either way.
        /// </summary>
        [Key(9)]
        public IEnumerable<string> AssignedCollaboratorIds { get; set; }

        [Key(10)]
        public string CreateAuthorId { get; set; }

        /// <summary>
        /// Creator and editor each come as a pair: an Id field and a separate External string
        /// field.
        /// </summary>
        [Key(11)]
        public string ExternalCreateAuthor { get; set; }

        [Key(12)]
        public string EditAuthorId { get; set; }

        [Key(13)]
        public string ExternalEditAuthor { get; set; }

        [Key(14)]
        public string Source { get; set; }

        [Key(15)]
        public string TypeId { get; set; }

        [Key(16)]
        public string ImportedType { get; set; }

        [Key(17)]
        public IReadOnlyList<string> TagIds { get; set; }

        [Key(18)]
        public IReadOnlyList<string> DisciplineMetaDataIds { get; set; }

        [Key(19)]
        public IReadOnlyList<string> BuildingMetaDataIds { get; set; }

        [Key(20)]
        public IReadOnlyList<string> FloorMetaDataIds { get; set; }

        /// <summary>
        /// The Custom metadata id lists sit beside the plain ones under their own keys, 21 to 23.
        /// </summary>
        [Key(21)]
        public IReadOnlyList<string> CustomDisciplineMetaDataIds { get; set; }

        [Key(22)]
        public IReadOnlyList<string> CustomBuildingMetaDataIds { get; set; }

        [Key(23)]
        public IReadOnlyList<string> CustomFloorMetaDataIds { get; set; }

        [Key(24)]
        public DateTime? StartingDate { get; set; }

        [Key(25)]
        public string WorkPhaseId { get; set; }

        /// <summary>
        /// Keys 26 to 33 give each date a nullable After and Before bound, alongside the single
        /// CreationDate, EditDate, DueDate and StartingDate at keys 3 to 5 and 24.
        /// </summary>
        [Key(26)]
        public DateTime? CreationDateAfter { get; set; }

        [Key(27)]
        public DateTime? CreationDateBefore { get; set; }

        [Key(28)]
        public DateTime? DueDateAfter { get; set; }

        [Key(29)]
        public DateTime? DueDateBefore { get; set; }

        [Key(30)]
        public DateTime? StartDateAfter { get; set; }

        [Key(31)]
        public DateTime? StartDateBefore { get; set; }

        [Key(32)]
        public DateTime? EditDateAfter { get; set; }

        [Key(33)]
        public DateTime? EditDateBefore { get; set; }

        /// <summary>
        /// IssueNumber is not nullable, so a filter always carries a number, 0 on a new instance.
        /// </summary>
        [Key(34)]
        public int IssueNumber { get; set; }

        /// <summary>
        /// Ids takes the last slot, so this type's array spans keys 0 to 35 with slot 0 nil.
        /// </summary>
        [Key(35)]
        public IReadOnlyList<string> Ids { get; set; }

    }
}
