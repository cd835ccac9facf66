/*
 * Describes a section plane by a VectorD3 location and a Vector3 normal.
 */
using System.Numerics;
using MessagePack;

namespace Cyritor.Shared
{
    [MessagePackObject]
    public class SectionDto
    {
        [Key(0)]
        public VectorD3 Location { get; set; }

        [Key(1)]
        public Vector3 Normal { get; set; }
    }
}
