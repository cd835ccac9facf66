/*
 * Describes a process within a project: its collaborators, status, creator, the discipline,
 * building and floor metadata ids, a model file id, and the people and dates for each step, from
 * edit and submission to review. Creator, Editor, Submitter and Reviewer hold whole
 * CollaboratorDto objects. CreatorId holds only the creator's id.
 */
using System;
using System.Collections.Generic;
using MessagePack;
using Cyritor.Shared.Interfaces;
using Cyritor.Shared.Interfaces.Dto;

namespace Cyritor.Shared
{
    [MessagePackObject]
    public class ProcessDto : IGetDto, ICacheable
    {
        [Key(0)]
        public string Id { get; set; }

        [Key(1)]
        public DateTime TimeStamp { get; set; }

        [Key(2)]
        public string Name { get; set; }

        [Key(3)]
        public string ProjectId { get; set; }

        [Key(4)]
        public IReadOnlyList<CollaboratorDto> Collaborators { get; set; }

        /// <summary>
        /// ProcessStatus is an enum, which MessagePack writes as its underlying integer by default,
        /// so renumbering its members changes how stored processes are read.
        /// </summary>
        [Key(5)]
        public ProcessStatus Status { get; set; }

        [Key(6)]
        public string CreatorId { get; set; }

        [Key(7)]
        public CollaboratorDto Creator { get; set; }

        [Key(8)]
        public DateTime CreationDate { get; set; }

        /// <summary>
        /// Nullable, so a process can have no due date; CreationDate and EditDate are not nullable
        /// and default to DateTime.MinValue when unset.
        /// </summary>
        [Key(9)]
        public DateTime? DueDate { get; set; }

        [Key(10)]
        public string DisciplineMetaDataId { get; set; }

        [Key(11)]
        public string BuildingMetaDataId { get; set; }

        [Key(12)]
        public string FloorMetaDataId { get; set; }

        [Key(13)]
        public bool Del { get; set; }



        /// <summary>
        /// Keys 14 and 15 are unused, so Editor must stay at index 16 to read data serialized with
        /// this layout.
        /// </summary>
        [Key(16)]
        public CollaboratorDto Editor { get; set; }

        [Key(17)]
        public DateTime EditDate { get; set; }

        [Key(18)]
        public CollaboratorDto Submitter { get; set; }

        [Key(19)]
        public DateTime? SubmissionDate { get; set; }

        [Key(20)]
        [Obsolete("use reviewer instead, which can be used for rejected and approved processes")]
        public CollaboratorDto Approver { get; set; }

        [Key(21)]
        [Obsolete("use reviewDate instead, which can be used for rejected and approved processes")]
        public DateTime? ApprovalDate { get; set; }

        [Key(22)]
        public CollaboratorDto Reviewer { get; set; }

        [Key(23)]
        public DateTime? ReviewDate { get; set; }

        [Key(24)]
        public string ModelFileId { get; set; }
    }
}
