using MessagePack;
using Cyritor.Shared.Interfaces.Dto;

namespace Cyritor.Shared.NovaAva
{
    /// <summary>
    /// Daten von <see cref="NovaAvaIntegration"/>, die zum Aktualisieren benötigt werden.
    /// </summary>
    [MessagePackObject]
    public class UpdateNovaAvaIntegrationDto : IPutDto
    {
        /// <summary>
        /// Id des zu updatenden Objekts.
        /// </summary>
        [Key(0)]
        public string Id { get; set; }
        /// <summary>
        /// Bau des zu updatenden Dokuments.
        /// </summary>
        [Key(1)]
        public string Tenant { get; set; }
        /// <summary>
        /// Beschriftung des zu updatenden Dokuments.
        /// </summary>
        [Key(2)]
        public string Key { get; set; }

        #region Gebäude

        /// <summary>
        /// Name des zu updatenden Gebäudes
        /// </summary>
        [Key(3)]
        public string BuildingName { get; set; }
        /// <summary>
        /// Beschreibung des zu updatenden Gebäudes
        /// </summary>
        [Key(4)]
        public string BuildingDescription { get; set; }
        /// <summary>
        /// Id des zu updatenden Projekts in NovaAva.
        /// </summary>
        [Key(5)]
        public int NovaAvaProjectId { get; set; }

        #endregion

        #region Metadaten

        /// <summary>
        /// Id der zu updatenden Disziplin-Metadaten.
        /// </summary>
        [Key(6)]
        public string DisciplineMetaDataId { get; set; }
        /// <summary>
        /// Id der zu updatenden Gebäude-Metadaten.
        /// </summary>
        [Key(7)]
        public string BuildingMetaDataId { get; set; }
        /// <summary>
        /// Id der zu updatenden Etagen-Metadaten.
        /// </summary>
        [Key(8)]
        public string FloorMetaDataId { get; set; }

        #endregion
    }
}
