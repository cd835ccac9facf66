using MessagePack;
using MongoDB.Bson;
using System;
using Cyritor.Shared.Interfaces.Dto;

namespace Cyritor.Shared.NovaAva
{
    /// <summary>
    /// Used for getting a nova ava integration.
    /// </summary>
    [MessagePackObject(false)]
    public class NovaAvaIntegrationDto : IGetDto
    {
        /// <summary>
        /// The id.
        /// </summary>
        [Key(0)]
        public string Id { get; set; }
        /// <summary>
        /// The id of the project the document version belongs to.
        /// </summary>
        [Key(1)]
        public string ProjectId { get; set; }
        /// <summary>
        /// The tenant of RIB Nova/ Ava.
        /// </summary>
        [Key(2)]
        public string Tenant { get; set; }
        /// <summary>
        /// The api key for the nova ava project.
        /// </summary>
        [Key(3)]
        public string Key { get; set; }
        /// <summary>
        /// The building name (as it is called in Nova Ava)
        /// </summary>
        [Key(4)]
        public string BuildingName { get; set; }
        /// <summary>
        /// The building description
        /// </summary>
        [Key(5)]
        public string BuildingDescription { get; set; }
        /// <summary>
        /// The nova ava id for the project.
        /// <para> this is the number, that is used in the url to open the project</para>
        /// E.g.
        /// <para>https://avasuite.ribapp.de/projects/</para> <B>{projectId} </B> <para>/files/{fileId}</para>
        /// </summary>
        [Key(6)]
        public int NovaAvaProjectId { get; set; }
        /// <summary>
        /// The meta data id of the mappable discipline (as it is called in our projects).
        /// </summary>
        [Key(7)]
        public string? DisciplineMetaDataId { get; set; }
        /// <summary>
        /// The meta data id of the mappable building.
        /// </summary>
        [Key(8)]
        public string? BuildingMetaDataId { get; set; }
        /// <summary>
        /// The meta data id of the mappable floor (layer).
        /// </summary>
        [Key(9)]
        public string? FloorMetaDataId { get; set; }
        /// <summary>
        /// The time the integration was added in the project.
        /// </summary>
        [Key(10)]
        public DateTime TimeStamp { get; set; }
    }
}
