using MessagePack;
using System.Collections.Generic;
using Cyritor.Shared.Classes;
using Cyritor.Shared.Interfaces.Dto;
using Cyritor.Shared.WorkPhase;

namespace Cyritor.Shared.PersistDto
{
    /// <summary>
    /// For persisting or creating a project.  
    /// </summary>
    [MessagePackObject(false)]
    public class UpdateProjectDto : IPostDto, IPutDto
    {
        /// <summary>
        /// The identifier of the project.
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
        public PropertyUpdate<IReadOnlyList<string>?>? CollaboratorRoleDefinitionIds { get; set; }
        /// <summary>
        /// The updated work phase kind for the project.
        /// </summary>
        [Key(12)]
        public PropertyUpdate<WorkPhaseKind>? WorkPhaseKind { get; set; }

        /// <summary>
        /// The updated id of the doc status which should be used as default by this project if none is set.
        /// </summary>
        [Key(13)]
        public PropertyUpdate<string?>? DefaultDocStatusId { get; set; }

        /// <summary>
        /// The updated id of the issue status which should be used as default by this project if none is set.
        /// </summary>
        [Key(14)]
        public PropertyUpdate<string?>? DefaultIssueStatusId { get; set; }
    }
}
