using MessagePack;
using System.Collections.Generic;
using Cyritor.Shared.Classes;
using Cyritor.Shared.Interfaces.Dto;
using Cyritor.Shared.WorkPhase;

namespace Cyritor.Shared.PersistDto
{
    /// <summary>
    /// Contains all project properties for a new project that can be created and updated on the server.
    /// </summary>
    [MessagePackObject(false)]
    public class CreateProjectDto : IPostDto, IPutDto
    {
        /// <summary>
        /// The id of the project.
        /// This field has to be empty on creation.
        /// </summary>
        [Key(0)]
        public string? Id { get; set; }
        /// <summary>
        /// The updated name of the project.
        /// </summary>
        [Key(2)]
        public PropertyUpdate<string?>? Name { get; set; }
        /// <summary>
        /// The updated abbreviation of the project.
        /// </summary>
        [Key(3)]
        public PropertyUpdate<string?>? Abbreviation { get; set; }
        /// <summary>
        /// The collaborator role mappings between collaborator and their role in various disciplines and buildings.
        /// </summary>
        [Key(5)]
        public PropertyUpdate<IReadOnlyList<CollaboratorRoleMapDto>>? CollaboratorRoles { get; set; }
        /// <summary>
        /// A list containing the disciplines for this project.
        /// </summary>
        [Key(7)]
        public IReadOnlyList<PersistDisciplineMetaDataDto>? Disciplines { get; set; }
        /// <summary>
        /// A list containing the buildings for this project.
        /// </summary>
        [Key(8)]
        public IReadOnlyList<PersistMetaDataDto>? Buildings { get; set; }
        /// <summary>
        /// A list containing the floor layers for this project.
        /// </summary>
        [Key(9)]
        public IReadOnlyList<PersistFloorMetaDataDto>? Layers { get; set; }
        /// <summary>
        /// A list containing the project-specific role definitions.
        /// </summary>
        [Key(11)]
        public PropertyUpdate<IReadOnlyList<string>>? CollaboratorRoleDefinitionIds { get; set; }
        /// <summary>
        /// The work phase kind for the project.
        /// </summary>
        [Key(12)]
        public PropertyUpdate<WorkPhaseKind>? WorkPhaseKind { get; set; }
        /// <summary>
        /// The id of an existing project that should be used as source, if not null. 
        /// <para>
        /// For each property that is also given in this model, the respective value from this model is used instead of the value from the source project,
        /// otherwise the values from the source project are used.
        /// </para>
        /// </summary>
        [Key(13)]
        public string? ProjectSourceId { get; set; }
        /// <summary>
        /// Only meaningful when ProjectSourceId is set. Nullable, but initialised to false, so a
        /// freshly built DTO asks for no copy unless the caller opts in. Keys 14 onward must keep
        /// their numbers because MessagePack writes keyed members by index.
        /// </summary>
        [Key(14)]
        public bool? CopyFolders { get; set; } = false;

        /// <summary>
        /// If set, only a subset of the meta data tags of the source project are copied to the new project.
        /// </summary>
        [Key(15)]
        public bool? CopyTags { get; set; } = false;

        /// <summary>
        /// If set, the default doc status id is copied from the source project if not set in this model.
        /// Please note, the doc statuses are not really copied, they are not project specific and are only references.
        /// (Having no copy flag here would bring the same result)
        /// </summary>
        [Key(16)]
        public PropertyUpdate<string?>? DefaultDocStatusId { get; set; }

        /// <summary>
        /// Follows the same rule as DefaultDocStatusId: a value given here takes precedence over
        /// the value from the source project.
        /// </summary>
        [Key(17)]
        public PropertyUpdate<string?>? DefaultIssueStatusId { get; set; }

        /// <summary>
        /// The copy flags from here down start as false. A caller has to set each one explicitly to
        /// pull that part of the source project.
        /// </summary>
        [Key(18)]
        public bool? CopyDocStatuses { get; set; } = false;
        /// <summary>
        /// Starts false; only read together with ProjectSourceId.
        /// </summary>
        [Key(19)]
        public bool? CopyIssueStatuses { get; set; } = false;
        /// <summary>
        /// Starts false; only read together with ProjectSourceId.
        /// </summary>
        [Key(20)]
        public bool? CopyIssueTypes { get; set; } = false;
        /// <summary>
        /// Starts false; only read together with ProjectSourceId.
        /// </summary>
        [Key(21)]
        public bool? CopyIssuePriorities { get; set; } = false;
        /// <summary>
        /// Starts false; only read together with ProjectSourceId.
        /// </summary>
        [Key(22)]
        public bool? CopyNamingScheme { get; set; } = false;
        /// <summary>
        /// Unlike the other copy flags this has no initialiser, so it starts as null rather than
        /// false. Code that treats null and false differently sees a different default here.
        /// </summary>
        [Key(23)]
        public bool? CopyGroups { get; set; }
    }
}
