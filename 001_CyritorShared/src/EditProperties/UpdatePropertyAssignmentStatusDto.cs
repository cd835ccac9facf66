/*
 * New status for one property assignment. Status uses key 2, so slot 1 is nil on the wire.
 */
using MessagePack;

using Cyritor.Shared.Attributes;

namespace Cyritor.Shared.EditProperties
{
    [MessagePackObject]
    public class UpdatePropertyAssignmentStatusDto
    {
        [Key(0)]
        public string Id { get; set; }

        [Key(2)]
        public PropertyAssignmentStatus Status { get; set; }
    }
}
