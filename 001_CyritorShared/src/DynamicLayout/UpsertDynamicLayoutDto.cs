/*
 * Layout sent by a client. Unlike the stored layout it has no UserId, and Columns starts as an
 * empty list rather than null.
 */
using System.Collections.Generic;

using MessagePack;

using Cyritor.Shared.Attributes;

namespace Cyritor.Shared.DynamicLayout
{
    [MessagePackObject]
    public class UpsertDynamicLayoutDto
    {
        [Key(0)]
        public string ProjectId { get; set; }

        [Key(1)]
        public string Key { get; set; }

        [Key(2)]
        public List<DynamicLayoutItemDto> Columns { get; set; } = new List<DynamicLayoutItemDto>();
    }
}
