/*
 * Describes one property-list row: its property set, property name, IFC type, base type, unit and
 * allowed values, plus the metadata scopes it applies to. PropertyListMetaDataDto limits an entry
 * to one discipline id, one building id and one floor id.
 */
using System.Collections.Generic;
using MessagePack;
using Cyritor.Shared.Enums;
using Cyritor.Shared.Ifc;

namespace Cyritor.Shared.PropertyList
{
    [MessagePackObject]
    public class PropertyListEntryDto
    {
        [Key(0)]
        public string Pset { get; set; }
        [Key(1)]
        public string Property { get; set; }
        [Key(2)]
        public string IfcType { get; set; }
        [Key(3)]
        public PropertyListBaseType BaseType { get; set; }
        [Key(4)]
        public IfcUnitIdentifier Unit { get; set; }
        [Key(5)]
        public IReadOnlyList<string> Values { get; set; }
        [Key(6)]
        public IReadOnlyList<PropertyListMetaDataDto> MetaDataList { get; set; }
        [Key(7)]
        public string ComponentType { get; set; }
    }

    [MessagePackObject]
    public class PropertyListMetaDataDto
    {
        /// <summary>
        /// With no parameterless constructor, MessagePack deserialization has to use this one. Its
        /// parameters follow key order 0 to 2.
        /// </summary>
        public PropertyListMetaDataDto(string disciplineId, string buildingId, string floorId)
        {
            DisciplineId = disciplineId;
            BuildingId = buildingId;
            FloorId = floorId;
        }

        [Key(0)]
        public string DisciplineId { get; set; }
        [Key(1)]
        public string BuildingId { get; set; }
        [Key(2)]
        public string FloorId { get; set; }
    }
}
