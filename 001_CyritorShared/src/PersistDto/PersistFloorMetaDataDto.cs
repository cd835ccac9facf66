using MessagePack;
using System.Collections.Generic;
using Cyritor.Shared.Classes;

namespace Cyritor.Shared.PersistDto
{
    /// <summary>
    /// For persisting or creating a FloorMetaData.
    /// </summary>
    [MessagePackObject(false)]
    public class PersistFloorMetaDataDto : PersistMetaDataDto
    {
        /// <summary>
        /// A list of alternative names for the floor.
        /// </summary>
        [Key(100)]
        public PropertyUpdate<IReadOnlyList<string>?>? AlternativeNames { get; set; }


    }
}
