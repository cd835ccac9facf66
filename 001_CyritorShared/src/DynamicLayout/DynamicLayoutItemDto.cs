/*
 * One column of a dynamic layout, holding its name and an integer width.
 */
using MessagePack;

using Cyritor.Shared.Attributes;

namespace Cyritor.Shared.DynamicLayout
{
    [MessagePackObject]
    public class DynamicLayoutItemDto
    {
        [Key(0)]
        public string Name { get; set; }

        [Key(1)]
        public int Width { get; set; }
    }
}
