using MessagePack;
using System.Collections.Generic;
using System.Numerics;
using Cyritor.Shared.Classes;
using Cyritor.Shared.Interfaces.Dto;

namespace Cyritor.Shared.PersistDto
{
    /// <summary>
    /// Used for persisting and creating a viewpoint.
    /// </summary>
    [MessagePackObject(false)]
    public class CreateViewpointDto : IPostDto, IPutDto
    {
        /// <summary>
        /// Id of the viewpoint..
        /// </summary>
        [Key(0)]
        public string? Id { get; set; }
        /// <summary>
        /// Id of the issue.
        /// </summary>
        [Key(2)]
        public PropertyUpdate<string?>? IssueId { get; set; }
        /// <summary>
        /// Id of the viewpoint image.
        /// </summary>
        [Key(3)]
        public PropertyUpdate<string?>? ImageId { get; set; }
        /// <summary>
        /// Name of the viewpoint image in the format "recordIdAsString_".
        /// </summary>
        [Key(4)]
        public PropertyUpdate<string?>? ImageName { get; set; }
        /// <summary>
        /// Index of the viewpoint.
        /// </summary>
        [Key(5)]
        public PropertyUpdate<int> Index { get; set; }

        /// <summary>
        /// Keys 1 and 14 are unused in this type. Changing or reusing key numbers shifts the
        /// MessagePack layout for every peer that reads it.
        /// </summary>
        [Key(6)]
        public PropertyUpdate<string?>? CreatingTool { get; set; }
        /// <summary>
        /// The visual state container itself may be null inside a present update.
        /// </summary>
        [Key(7)]
        public PropertyUpdate<VisualStatesContainer?>? VisualStates { get; set; }
        [Key(8)]
        public PropertyUpdate<CameraType>? CameraType { get; set; }
        /// <summary>
        /// Location uses the double-precision VectorD3, while Direction and Up below use the
        /// float-based System.Numerics.Vector3. Only the position carries the extra precision.
        /// </summary>
        [Key(9)]
        public PropertyUpdate<VectorD3>? Location { get; set; }
        /// <summary>
        /// Float-based Vector3; see Location for the precision difference.
        /// </summary>
        [Key(10)]
        public PropertyUpdate<Vector3>? Direction { get; set; }
        [Key(11)]
        public PropertyUpdate<Vector3>? Up { get; set; }
        /// <summary>
        /// Sent as a double alongside CameraType.
        /// </summary>
        [Key(12)]
        public PropertyUpdate<double>? CameraFactor { get; set; }
        [Key(13)]
        public PropertyUpdate<string?>? ProjectId { get; set; }

        /// <summary>
        /// A present update with false is an explicit value. A null update means the property is
        /// left unchanged.
        /// </summary>
        [Key(15)]
        public PropertyUpdate<bool>? Visibility { get; set; }

        /// <summary>
        /// The list inside the update may be null, which is distinct from leaving the whole
        /// property null.
        /// </summary>
        [Key(16)]
        public PropertyUpdate<List<SectionDto>?>? Sections { get; set; }

        /// <summary>
        /// Same nullability rules as Sections: the inner list may be null inside a present update.
        /// </summary>
        [Key(17)]
        public PropertyUpdate<List<LineDto>?>? Lines { get; set; }

    }
}
