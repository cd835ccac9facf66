using MessagePack;
using System;
using System.Collections.Generic;
using System.Numerics;
using Cyritor.Shared.Classes;
using Cyritor.Shared.Interfaces.Dto;
using System.Linq;

namespace Cyritor.Shared.PersistDto
{
    /// <summary>
    /// For persisting or creating an Issue. 
    /// </summary>
    [MessagePackObject(false)]
    public class PersistIssueDto : IPostDto, IPutDto
    {
        /// <summary>
        /// The identifier of the issue.
        /// </summary>
        [Key(0)]
        public string? Id { get; set; }
        /// <summary>
        /// The identifier of the project the issue belongs to.
        /// </summary>
        [Key(1)]
        public PropertyUpdate<string?>? ProjectId { get; set; }
        /// <summary>
        /// The updated title of the issue.
        /// </summary>
        [Key(2)]
        public PropertyUpdate<string?>? Title { get; set; }
        /// <summary>
        /// The updated due date of the issue.
        /// </summary>
        [Key(3)]
        public PropertyUpdate<DateTime?>? DueDate { get; set; }
        /// <summary>
        /// The updated list of assigned collaborator ids (as string).
        /// </summary>
        [Key(4)]
        public PropertyUpdate<IReadOnlyList<string>?>? AssignedCollaboratorIds { get; set; }
        /// <summary>
        /// The updated id of the reviewer.
        /// </summary>
        [Key(5)]
        public PropertyUpdate<string?>? ReviewerId { get; set; }
        /// <summary>
        /// The updated advised location.
        /// </summary>
        [Key(6)]
        public PropertyUpdate<Vector3?>? Hint { get; set; }
        /// <summary>
        /// The updated list of linked model components ids.
        /// </summary>
        [Key(7)]
        public PropertyUpdate<IReadOnlyList<string>?>? LinkedComponentsGlobalIds { get; set; }
        /// <summary>
        /// The updated description of the issue
        /// </summary>
        [Key(8)]
        public PropertyUpdate<string?>? Description { get; set; }
        /// <summary>
        /// The updated source of the issue.
        /// </summary>
        [Key(9)]
        public PropertyUpdate<string?>? Source { get; set; }
        /// <summary>
        /// The updated list of updated (meta) discipline ids.
        /// </summary>
        [Key(10)]
        public PropertyUpdate<IReadOnlyList<string>?>? Disciplines { get; set; }
        /// <summary>
        /// The updated list of (meta) floor ids.
        /// </summary>
        [Key(11)]
        public PropertyUpdate<IReadOnlyList<string>?>? Floors { get; set; }
        /// <summary>
        /// The updated list of (meta) building ids.
        /// </summary>
        [Key(12)]
        public PropertyUpdate<IReadOnlyList<string>?>? Buildings { get; set; }
        /// <summary>
        /// The updated list of linked document ids.
        /// </summary>
        [Key(13)]
        public PropertyUpdate<IReadOnlyList<string>?>? LinkedDocumentVersionIds { get; set; }
        /// <summary>
        /// The updated list of tag ids. This list can also contain deleted tag ids, so make sure to query the actual meta data
        /// with the returned id(s).
        /// Use the IssueManager for this.
        /// </summary>
        [Obsolete("does the same update as Discipline, so you have to remove it from both lists")]
        [Key(14)]
        public PropertyUpdate<IReadOnlyList<string>?>? CustomDisciplineMetaDataIds { get; set; }

        /// <summary>
        /// The updated list of tag ids. This list can also contain deleted tag ids, so make sure to query the actual meta data
        /// with the returned id(s).
        /// Use the IssueManager for this.
        /// </summary>
        [Obsolete("does the same update as Floors, so you have to remove it from both lists")]
        [Key(15)]
        public PropertyUpdate<IReadOnlyList<string>?>? CustomFloorMetaDataIds { get; set; }

        /// <summary>
        /// The updated list of tag ids. This list can also contain deleted tag ids, so make sure to query the actual meta data
        /// with the returned id(s).
        /// Use the IssueManager for this.
        /// </summary>
        [Obsolete("does the same update as Buildings, so you have to remove it from both lists")]
        [Key(16)]
        public PropertyUpdate<IReadOnlyList<string>?>? CustomBuildingMetaDataIds { get; set; }

        /// <summary>
        /// The updated list of tags. This list can also contain deleted tags, so make sure to query the actual tags
        /// with the returned tag(s).
        /// Use the IssueManager for this.
        /// </summary>
        [Key(17)]
        public PropertyUpdate<IReadOnlyList<string>?>? Tags { get; set; }

        /// <summary>
        /// The updated list of model component ids, the key represents the model id and the value is a list of updated 
        /// model component ids.
        /// </summary>
        [Key(18)]
        public PropertyUpdate<Dictionary<string, IReadOnlyList<string>>?>? ModelFileComponentIds { get; set; }

        /// <summary>
        /// The updated starting date of the issue.
        /// </summary>
        [Key(19)]
        public PropertyUpdate<DateTime?>? StartingDate { get; set; }

        /// <summary>
        /// The updated work phase kind of the issue.
        /// </summary>
        [Key(20)]
        public PropertyUpdate<string?>? WorkPhase { get; set; }

        /// <summary>
        /// The updated issue visibility, limiting the access to an issue.
        /// </summary>
        [Key(21)]
        public PropertyUpdate<IssueVisibility>? Visibility { get; set; }

        /// <summary>
        /// The updated id list of allowed user groups to access a private issue.
        /// </summary>
        [Key(22)]
        public PropertyUpdate<IReadOnlyList<string>?>? AllowedGroups { get; set; }

        /// <summary>
        /// The updated id list of attached emails.
        /// </summary>
        [Key(23)]
        public PropertyUpdate<IReadOnlyList<string>?>? LinkedEmailIds { get; set; }

        /// <summary>
        /// The updated optional id of the parent issue.
        /// </summary>
        [Key(24)]
        public PropertyUpdate<string?>? ParentId { get; set; }

        /// <summary>
        /// The updated id of the status meta data.
        /// </summary>
        [Key(25)]
        public PropertyUpdate<string?>? Status { get; set; }

        /// <summary>
        /// The updated id of the type meta data.
        /// </summary>
        [Key(26)]
        public PropertyUpdate<string?>? Type { get; set; }

        /// <summary>
        /// The updated id of the priority meta data.
        /// </summary>
        [Key(27)]
        public PropertyUpdate<string?>? Priority { get; set; }

        /// <summary>
        /// The updated id of the thumbnail image
        /// </summary>
        [Key(28)]
        public PropertyUpdate<string?>? ThumbnailImageId { get; set; }
    }
}
