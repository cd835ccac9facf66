/*
 * Saved column layout for one user, project and key, holding a list of columns with each column's
 * name and width.
 */
using System.Collections.Generic;

using MessagePack;

using Cyritor.Shared.Attributes;

namespace Cyritor.Shared.DynamicLayout
{
    [MessagePackObject]
    public class DynamicLayoutDto
    {
        [Key(0)]
        public string UserId { get; set; }

        [Key(1)]
        public string ProjectId { get; set; }

        [Key(2)]
        public string Key { get; set; }

        [Key(3)]
        public List<DynamicLayoutItemDto> Columns { get; set; }
    }
}
