/*
 * Names a storey and flags whether it is merged.
 */
using System.Numerics;
using MessagePack;

namespace Cyritor.Shared
{
    [MessagePackObject]
    public class StoreyDto
    {
        [Key(0)]
        public string Name { get; set; }

        [Key(1)]
        public bool IsMerged { get; set; }
    }
}
