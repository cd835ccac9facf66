using System;
using MessagePack;
using Cyritor.Shared.Interfaces;
using Cyritor.Shared.Interfaces.Dto;

namespace Cyritor.Shared
{
    /// <summary>
    /// Material properties.
    /// </summary>
    [MessagePackObject]
    public class StyleDto : IGetDto, ICacheable
    {
        /// <summary>
        /// Unique identifier.
        /// </summary>
        [Key(0)]
        public string Id { get; set; }

        /// <summary>
        /// Last change date.
        /// </summary>
        [Key(1)]
        public DateTime TimeStamp { get; set; }

        /// <summary>
        /// Ambient color.
        /// </summary>
        [Key(3)]
        public ColorDto Ambient { get; set; }

        /// <summary>
        /// Specular color.
        /// </summary>
        [Key(4)]
        public ColorDto Specular { get; set; }

        /// <summary>
        /// Diffuse color.
        /// </summary>
        [Key(5)]
        public ColorDto Diffuse { get; set; }

        /// <summary>
        /// Emissive color.
        /// </summary>
        [Key(6)]
        public ColorDto Emissive { get; set; }
    }
}
