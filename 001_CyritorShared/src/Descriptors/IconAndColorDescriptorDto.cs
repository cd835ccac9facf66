/*
 * Stored descriptor carrying both a color and an icon, with the same key numbers as the other
 * descriptor DTOs for the fields they share.
 */
using System;

using MessagePack;

using Cyritor.Shared.Attributes;
using Cyritor.Shared.Interfaces.Dto;
using Cyritor.Shared.Interfaces.Descriptors;

namespace Cyritor.Shared.Descriptors
{
    [MessagePackObject]
    public class IconAndColorDescriptorDto : IGetDto, IDescriptorDto, ISupportColor, ISupportIcon
    {
        [Key(0)]
        public string Id { get; set; } = string.Empty;

        [Key(1)]
        public string ProjectId { get; set; } = string.Empty;

        [Key(4)]
        public string Name { get; set; } = string.Empty;

        /// <summary>
        /// Unlike the other stored descriptor DTOs, OriginalName here starts as an empty string
        /// rather than null.
        /// </summary>
        [Key(3)]
        public string OriginalName { get; set; } = string.Empty;

        [Key(6)]
        public string Color { get; set; } = string.Empty;

        [Key(8)]
        public bool IsDefault { get; set; }

        [Key(9)]
        public int Order { get; set; }

        /// <summary>
        /// Declared after Order but keyed 7, so Icon sits on the wire between Color (6) and
        /// IsDefault (8). The key number, not the declaration order, fixes the slot.
        /// </summary>
        [Key(7)]
        public string Icon { get; set; } = string.Empty;

        [Key(13)]
        public DateTime TimeStamp { get; set; }
    }
}
