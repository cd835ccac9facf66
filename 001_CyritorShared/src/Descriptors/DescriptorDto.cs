/*
 * Stored descriptor without color or icon. Its shared fields keep the same keys as the color and
 * icon variants (Id 0, ProjectId 1, OriginalName 3, Name 4, IsDefault 8, Order 9, TimeStamp 13),
 * so they sit in the same array slots.
 */
using System;

using MessagePack;

using Cyritor.Shared.Attributes;
using Cyritor.Shared.Interfaces.Dto;
using Cyritor.Shared.Interfaces.Descriptors;

namespace Cyritor.Shared.Descriptors
{
    [MessagePackObject]
    public class DescriptorDto : IGetDto, IDescriptorDto
    {
        [Key(0)]
        public string Id { get; set; } = string.Empty;

        [Key(1)]
        public string ProjectId { get; set; } = string.Empty;

        [Key(3)]
        public string OriginalName { get; set; }

        [Key(4)]
        public string Name { get; set; } = string.Empty;

        [Key(8)]
        public bool IsDefault { get; set; }

        [Key(9)]
        public int Order { get; set; }

        [Key(13)]
        public DateTime TimeStamp { get; set; }
    }
}
