/*
 * Describes a named group with description, global id and type string, and refers to its nodes and
 * property groups by id lists, as a cacheable MessagePack object.
 */
using System.Collections.Generic;
using MessagePack;
using Cyritor.Shared.Interfaces;
using Cyritor.Shared.Interfaces.Dto;

namespace Cyritor.Shared
{
    [MessagePackObject]
    public class GroupDto : IGetDto, ICacheable
    {
        [Key(0)]
        public string Id { get; set; }
        [Key(1)]
        public System.DateTime TimeStamp { get; set; }
        [Key(2)]
        public string Name { get; set; }
        [Key(3)]
        public string Description { get; set; }
        [Key(4)]
        public string GlobalId { get; set; }
        [Key(5)]
        public string Type { get; set; }
        /// <summary>
        /// Members are held as ids only, not as embedded objects.
        /// </summary>
        [Key(6)]
        public IReadOnlyList<string> NodeIds { get; set; }
        [Key(7)]
        public IReadOnlyList<string> PropertyGroupsIds { get; set; }
    }
}
