using MessagePack;
using Newtonsoft.Json;

namespace Cyritor.Shared.NovaAva
{
    /// <summary>
    /// Used for exporting document version files to tenant, that we have set up an api for (e.g. Nova Ava/ RIB)
    /// </summary>
    [MessagePackObject(false)]
    public class NovaAvaExportDto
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
        /// The meta data id of the mappable discipline (as it is called in our projects).
        /// </summary>
        [Key(6)]
        public string? DisciplineMetaDataId { get; set; }
        /// <summary>
        /// The meta data id of the mappable building.
        /// </summary>
        [Key(7)]
        public string? BuildingMetaDataId { get; set; }
        /// <summary>
        /// The meta data id of the mappable floor (layer).
        /// </summary>
        [Key(8)]
        public string? FloorMetaDataId { get; set; }

        /// <summary>
        /// Returns a string representation of the <see cref="NovaAvaExportDto"/>
        /// </summary>
        /// <returns>A string that represents the current object.</returns>
        public override string ToString()
        {
            // Serializes the public properties with Newtonsoft.Json default settings, leaving out
            // the credentials (Tenant and Key) so the string form can be logged.
            return JsonConvert.SerializeObject(new { ProjectId, BuildingName, BuildingDescription, NovaAvaProjectId, DisciplineMetaDataId, BuildingMetaDataId, FloorMetaDataId });
        }
    }
}
