/*
 * Read model of a saved viewer state. It adds an id, a timestamp and a creator id to the fields
 * sent on creation, and it is marked cacheable.
 */
using System;
using System.Collections.Generic;
using System.Numerics;
using MessagePack;
using Cyritor.Shared.Interfaces;
using Cyritor.Shared.Interfaces.Dto;

namespace Cyritor.Shared.SmartView
{
    [MessagePackObject]
    public class SmartViewDto : IGetDto, ICacheable
    {
        [Key(0)]
        public string Id { get; set; }

        [Key(1)]
        public DateTime TimeStamp { get; set; }

        [Key(2)]
        public string Name { get; set; }
        [Key(3)]
        public IReadOnlyList<string> ModelFileIds { get; set; }
        [Key(4)]
        public string ModelId { get; set; }
        [Key(5)]
        public VisualStatesContainer VisualStates { get; set; }
        [Key(6)]
        public CameraType CameraType { get; set; }
        /// <summary>
        /// Stored as VectorD3 to keep double precision. Narrowing it to Vector3 requires an
        /// explicit cast on each axis.
        /// </summary>
        [Key(7)]
        public VectorD3 Location { get; set; }
        [Key(8)]
        public Vector3 Direction { get; set; }
        [Key(9)]
        public Vector3 Up { get; set; }
        [Key(10)]
        public double CameraFactor { get; set; }
        [Key(11)]
        public string ProjectId { get; set; }
        [Key(12)]
        public bool IsPrivate { get; set; }
        /// <summary>
        /// CreatorId takes key 13 here, which pushes Sections to key 14. In CreateSmartViewDto
        /// Sections uses key 13, so the two payloads do not line up past key 12.
        /// </summary>
        [Key(13)]
        public string CreatorId { get; set; }
        /// <summary>
        /// Optional: Show more detailed
        /// </summary>
        [Key(14)] public IReadOnlyList<SectionDto> Sections { get; set; }
    }
}
