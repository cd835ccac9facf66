/*
 * Flat label record that combines the descriptor fields with Type, Abbreviation, ParentId,
 * creation and edit dates and a deletion flag. It uses keys 0 to 13 with no gaps. Every string is
 * nullable and has no default.
 */
using System;

using MessagePack;

using Cyritor.Shared.Attributes;

namespace Cyritor.Shared.Descriptors
{
    [MessagePackObject]
    public class LabelDto
    {
        [Key(0)]
        public string? Id { get; set; }
        [Key(1)]
        public string? ProjectId { get; set; }
        [Key(2)]
        public int Type { get; set; }
        [Key(3)]
        public string? OriginalName { get; set; }
        [Key(4)]
        public string? Name { get; set; }
        [Key(5)]
        public string? Abbreviation { get; set; }
        [Key(6)]
        public string? Color { get; set; }
        [Key(7)]
        public string? Icon { get; set; }
        [Key(8)]
        public bool IsDefault { get; set; }
        [Key(9)]
        public int Order { get; set; }
        [Key(10)]
        public string? ParentId { get; set; }
        [Key(11)]
        public DateTime CreationDate { get; set; }
        [Key(12)]
        public DateTime EditDate { get; set; }
        /// <summary>
        /// Key 13 holds IsDeleted here, whereas the descriptor DTOs use key 13 for TimeStamp.
        /// </summary>
        [Key(13)]
        public bool IsDeleted { get; set; }
    }
}
