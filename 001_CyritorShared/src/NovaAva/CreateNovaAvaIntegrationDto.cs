using MessagePack;
using MongoDB.Bson;
using Cyritor.Shared.Interfaces.Dto;

namespace Cyritor.Shared.NovaAva
{
    /// <summary>
    /// Used for creating a nova ava integration.
    /// </summary>
    [MessagePackObject(false)]
    public class CreateNovaAvaIntegrationDto : IPostDto
    {
        /// <summary>
        /// The id of the project the document version belongs to.
        /// </summary>
        [Key(0)]
        public string ProjectId { get; set; }
        /// <summary>
        /// The tenant of RIB Nova/ Ava.
        /// </summary>
        [Key(1)]
        public string Tenant { get; set; }
        /// <summary>
        /// The api key for the nova ava project.
        /// </summary>
        [Key(2)]
        public string Key { get; set; }
        /// <summary>
        /// The building name (as it is called in Nova Ava)
        /// </summary>
        [Key(3)]
        public string BuildingName { get; set; }
        /// <summary>
        /// The building description
        /// </summary>
        [Key(4)]
        public string BuildingDescription { get; set; }
        /// <summary>
        /// The nova ava id for the project.
        /// <para> this is the number, that is used in the url to open the project</para>
        /// E.g.
        /// <para>https://avasuite.ribapp.de/projects/</para> <B>{projectId} </B> <para>/files/{fileId}</para>
        /// </summary>
        [Key(5)]
        public int NovaAvaProjectId { get; set; }

        /// <summary>
        /// The updated discipline meta data id.
        /// </summary>
        [Key(6)]
        public string? DisciplineMetaDataId { get; set; }

        /// <summary>
        /// The updated building meta data id.
        /// </summary>
        [Key(7)]
        public string? BuildingMetaDataId { get; set; }

        /// <summary>
        /// The updated floor meta data id.
        /// </summary>
        [Key(8)]
        public string? FloorMetaDataId { get; set; }
    }
}
