/*
 * Request body for creating a color descriptor. It has no Id, and its keys start at 1, so slot 0
 * of the serialized array is nil.
 */
using MessagePack;

using Cyritor.Shared.Attributes;
using Cyritor.Shared.Interfaces.Descriptors;

namespace Cyritor.Shared.Descriptors
{
    [MessagePackObject]
    public class CreateColorDescriptorDto : ICreateDescriptorDto, ISupportColor
    {
        [Key(1)]
        public string ProjectId { get; set; } = string.Empty;

        [Key(2)]
        public string Name { get; set; } = string.Empty;

        [Key(3)]
        public string Color { get; set; } = string.Empty;
    }
}
