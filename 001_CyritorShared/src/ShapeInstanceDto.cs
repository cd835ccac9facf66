/*
 * Places a shape in the model. It ties a shape id, style ids and a Matrix4x4 transform to the node
 * named by NodeId. These are the shape fields that NodeDto marks obsolete.
 */
using System;
using System.Collections.Generic;
using System.Numerics;
using MessagePack;
using Cyritor.Shared.Interfaces.Dto;

namespace Cyritor.Shared
{
    [MessagePackObject]
    public class ShapeInstanceDto : IGetDto
    {
        [Key(0)]
        public string Id { get; set; }

        [Key(1)]
        public DateTime TimeStamp { get; set; }

        [Key(2)]
        public string ShapeId { get; set; }

        [Key(3)]
        public IReadOnlyList<string> StyleIds { get; set; }

        [Key(4)]
        public Matrix4x4 Transform { get; set; }

        [Key(5)]
        public string NodeId { get; set; }
    }
}
