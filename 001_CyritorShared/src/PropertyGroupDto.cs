using System;
using System.Collections.Generic;
using MessagePack;
using Cyritor.Shared.Ifc;
using Cyritor.Shared.Interfaces;
using Cyritor.Shared.Interfaces.Dto;

namespace Cyritor.Shared
{
    /// <summary>
    /// IFC Document property set
    /// </summary>
    [MessagePackObject]
    public class PropertyGroupDto : IGetDto, ICacheable
    {
        /// <summary>
        /// Identifier
        /// </summary>
        [Key(0)]
        public string Id { get; set; }

        /// <summary>
        /// Last change date
        /// </summary>
        [Key(1)]
        public DateTime TimeStamp { get; set; }

        /// <summary>
        /// Group name
        /// </summary>
        [Key(2)]
        public string Name { get; set; }

        /// <summary>
        /// Group description
        /// </summary>
        [Key(3)]
        public string Description { get; set; }

        /// <summary>
        /// Global identifier
        /// </summary>
        [Key(4)]
        public string GlobalId { get; set; }

        /// <summary>
        /// IFC properties of property set
        /// </summary>
        [Key(5)]
        public IReadOnlyList<IfcPropertyDto> Properties { get; set; }
    }
}
