/*
 * MessagePack read model of a property list: an id, an optional edit date, its entries and a
 * timestamp.
 */
using System;
using System.Collections.Generic;
using MessagePack;
using Cyritor.Shared.Interfaces.Dto;

namespace Cyritor.Shared.PropertyList
{
    [MessagePackObject]
    public class PropertyListDto : IGetDto
    {
        [Key(0)]
        public string Id { get; set; }
        /// <summary>
        /// Key 1 is skipped, so the serialized array has an empty slot between Id and EditDate.
        /// </summary>
        [Key(2)]
        public DateTime? EditDate { get; set; }
        [Key(3)]
        public IEnumerable<PropertyListEntryDto> Entries { get; set; }
        [Key(4)]
        public DateTime TimeStamp { get; set; }
    }
}
