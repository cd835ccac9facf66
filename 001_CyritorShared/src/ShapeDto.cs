using System;
using MessagePack;
using Cyritor.Shared.Interfaces;
using Cyritor.Shared.Interfaces.Dto;

namespace Cyritor.Shared
{
    /// <summary>
    /// 3D geometry.
    /// </summary>
    [MessagePackObject]
    public class ShapeDto : IGetDto, ICacheable
    {
        /// <summary>
        /// Unique identifier.
        /// </summary>
        [Key(0)]
        public string Id { get; set; }

        /// <summary>
        /// Not serialized. On deserialization the constructor sets it to the local time of the
        /// receiving process, so it reflects load time rather than when the shape changed.
        /// </summary>
        [IgnoreMember]
        public DateTime TimeStamp { get; set; } = DateTime.Now;

        /// <summary>
        /// Mesh data.
        /// </summary>
        [Key(2)]
        public MeshDto Mesh { get; set; }
    }
}
