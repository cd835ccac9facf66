/*
 * Describes a viewpoint of an issue: its image and thumbnail ids, index, creating tool, visual
 * states, camera type, location, direction, up vector and factor, and its section planes and
 * lines. ViewpointLinesDto groups an issue's id, title and status id with its lines. Its strings
 * default to empty and its lines to an empty sequence.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Numerics;
using MessagePack;
using Cyritor.Shared.Interfaces;
using Cyritor.Shared.Interfaces.Dto;

namespace Cyritor.Shared
{
    [MessagePackObject]
    public class ViewpointDto : IGetDto, ICacheable
    {
        [Key(0)]
        public string Id { get; set; }

        [Key(1)]
        public DateTime TimeStamp { get; set; }

        [Key(2)]
        public string IssueId { get; set; }

        [Key(3)]
        public string ImageId { get; set; }

        /// <summary>
        /// Declared after ImageId but keyed 18, so it comes last in the serialized array; the key
        /// number, not source order, decides its position.
        /// </summary>
        [Key(18)]
        public string ThumbnailImageId { get; set; }

        [Key(4)]
        public string ImageName { get; set; }

        [Key(5)]
        public int Index { get; set; }

        [Key(6)]
        public string CreatingTool { get; set; }

        [Key(7)]
        public VisualStatesContainer VisualStates { get; set; }

        [Key(8)]
        public CameraType CameraType { get; set; }

        /// <summary>
        /// The location is a VectorD3, while Direction and Up are single-precision Vector3, the
        /// same split SectionDto uses for location and normal.
        /// </summary>
        [Key(9)]
        public VectorD3 Location { get; set; }

        [Key(10)]
        public Vector3 Direction { get; set; }

        [Key(11)]
        public Vector3 Up { get; set; }

        [Key(12)]
        public double CameraFactor { get; set; }

        [Key(13)]
        public string ProjectId { get; set; }

        [Key(14)]
        public bool Deleted { get; set; }

        [Key(15)]
        public bool Visibility { get; set; }


        [Key(16)]
        public IReadOnlyList<SectionDto> Sections { get; set; }

        [Key(17)]
        public IReadOnlyList<LineDto> Lines { get; set; }
    }

    [MessagePackObject]
    public class ViewpointLinesDto
    {
        [Key(0)]
        public string IssueId { get; set; } = string.Empty;

        [Key(1)]
        public string IssueTitle { get; set; } = string.Empty;

        [Key(2)]
        public string IssueStatusId { get; set; } = string.Empty;

        [Key(3)]
        public IEnumerable<LineDto> Lines { get; set; } = Enumerable.Empty<LineDto>();
    }
}
