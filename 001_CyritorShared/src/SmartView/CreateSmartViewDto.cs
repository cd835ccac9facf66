/*
 * Request payload for creating a saved viewer state. It holds a name, model ids, visual states,
 * camera data, sections, the owning project and a privacy flag.
 */
using System.Collections.Generic;
using System.Numerics;
using MessagePack;
using Cyritor.Shared.Interfaces.Dto;

namespace Cyritor.Shared.SmartView
{
    [MessagePackObject]
    public class CreateSmartViewDto : IPostDto
    {
        /// <summary>
        /// Keys start at 2 and match SmartViewDto up to key 12, so slots 0 and 1 stay empty.
        /// </summary>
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
        /// Location uses double precision, while Direction and Up are single-precision Vector3
        /// values.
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
        [Key(13)]
        public IReadOnlyList<SectionDto> Sections { get; set; }
    }
}
