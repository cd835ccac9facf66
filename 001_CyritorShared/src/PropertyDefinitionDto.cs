/*
 * Defines an assignable property: its name, property set, value type, unit, IFC type and component
 * type, and whether free input or multiple selection is allowed. The allowed real, integer and
 * text values start as empty arrays, so they are not null unless a value of null is assigned.
 */
using System;
using System.Collections.Generic;
using MessagePack;
using Cyritor.Shared.Ifc;
using Cyritor.Shared.Interfaces;
using Cyritor.Shared.Interfaces.Dto;

namespace Cyritor.Shared
{
    [MessagePackObject]
    public class PropertyDefinitionDto : IGetDto, ICacheable
    {
        [Key(0)]
        public string Id { get; set; }

        [Key(1)]
        public DateTime TimeStamp { get; set; }

        [Key(2)]
        public string PropertyName { get; set; }

        [Key(3)]
        public string PropertySetName { get; set; }

        [Key(4)]
        public PropertyValueType ValueType { get; set; }

        [Key(5)]
        public bool AllowFreeInput { get; set; }

        /// <summary>
        /// Declared before keys 7 to 9, but the key number decides the order. These lists therefore
        /// follow Unit and IfcType, and key 6 is unused.
        /// </summary>
        [Key(10)]
        public IReadOnlyList<double> PossibleRealValues { get; set; } = System.Array.Empty<double>();

        [Key(11)]
        public IReadOnlyList<int> PossibleIntValues { get; set; } = System.Array.Empty<int>();

        [Key(12)]
        public IReadOnlyList<string> PossibleTextValues { get; set; } = System.Array.Empty<string>();

        [Key(7)]
        public bool AllowMultiSelection { get; set; }

        [Key(8)]
        public IfcUnitIdentifier Unit { get; set; }

        [Key(9)]
        public string IfcType { get; set; }

        [Key(13)]
        public string ComponentType { get; set; }
    }
}
