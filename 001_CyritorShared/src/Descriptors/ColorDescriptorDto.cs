/*
 * Carries a stored descriptor that has a color. MessagePack writes it as an integer-keyed array,
 * so each Key number fixes the field's slot. Keys 2, 5, 7 and 10 to 12 are unused and go out as
 * nil. OriginalName has no initializer and starts null.
 */
using System;

using MessagePack;

using Cyritor.Shared.Attributes;
using Cyritor.Shared.Interfaces.Dto;
using Cyritor.Shared.Interfaces.Descriptors;

namespace Cyritor.Shared.Descriptors
{
    [MessagePackObject]
    public class ColorDescriptorDto : IGetDto, IDescriptorDto, ISupportColor
    {
        [Key(0)]
        public string Id { get; set; } = string.Empty;

        [Key(1)]
        public string ProjectId { get; set; } = string.Empty;

        [Key(3)]
        public string OriginalName { get; set; }

        [Key(4)]
        public string Name { get; set; } = string.Empty;

        [Key(6)]
        public string Color { get; set; } = string.Empty;

        [Key(8)]
        public bool IsDefault { get; set; }

        [Key(9)]
        public int Order { get; set; }

        [Key(13)]
        public DateTime TimeStamp { get; set; }
    }
}
