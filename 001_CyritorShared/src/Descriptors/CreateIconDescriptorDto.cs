/*
 * Request body for creating a descriptor with both a color and an icon. ProjectId, Name and Color
 * keep the keys of the color-only create request, and Icon adds key 4.
 */
using MessagePack;

using Cyritor.Shared.Attributes;
using Cyritor.Shared.Interfaces.Descriptors;

namespace Cyritor.Shared.Descriptors
{
    [MessagePackObject]
    public class CreateIconDescriptorDto : ICreateDescriptorDto, ISupportColor, ISupportIcon
    {
        [Key(1)]
        public string ProjectId { get; set; } = string.Empty;

        [Key(2)]
        public string Name { get; set; } = string.Empty;

        [Key(3)]
        public string Color { get; set; } = string.Empty;

        [Key(4)]
        public string Icon { get; set; } = string.Empty;
    }
}
