/*
 * Definition of one property in a named property set, giving its value type, unit, IFC type,
 * component type and allowed values.
 */
using System.Collections.Generic;

using MessagePack;

using Cyritor.Shared.Attributes;
using Cyritor.Shared.Ifc;

namespace Cyritor.Shared.EditProperties
{
    [MessagePackObject]
    public class CreatePropertyDefinitionDto
    {
        /// <summary>
        /// Keys start at 1, so slot 0 of the serialized array is nil.
        /// </summary>
        [Key(1)]
        public string PropertyName { get; set; }

        [Key(2)]
        public string PropertySetName { get; set; }

        [Key(3)]
        public PropertyValueType ValueType { get; set; }

        [Key(4)]
        public bool AllowMultiSelection { get; set; }

        [Key(5)]
        public bool AllowFreeInput { get; set; }

        /// <summary>
        /// Allowed text, integer and real values are kept in separate lists. None has a default, so
        /// each starts null.
        /// </summary>
        [Key(6)]
        public IReadOnlyList<string> PossibleTextValues { get; set; }

        [Key(7)]
        public IReadOnlyList<int> PossibleIntValues { get; set; }

        [Key(8)]
        public IReadOnlyList<double> PossibleRealValues { get; set; }

        [Key(9)]
        public IfcUnitIdentifier Unit { get; set; }

        [Key(10)]
        public string IfcType { get; set; }

        [Key(11)]
        public string ComponentType { get; set; }

    }
}
