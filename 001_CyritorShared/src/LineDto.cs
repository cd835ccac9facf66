/*
 * A line segment given by start and end VectorD3 points.
 */
using MessagePack;

namespace Cyritor.Shared
{
    [MessagePackObject]
    public class LineDto
    {
        [Key(0)]
        public VectorD3 Start { get; set; }
        [Key(1)]
        public VectorD3 End { get; set; }
    }
}
