/*
 * Names a project-bound item by name and abbreviation, with the User data scope and a timestamp
 * for caching.
 */
using System;
using MessagePack;
using Cyritor.Shared.Attributes;
using Cyritor.Shared.Enums;
using Cyritor.Shared.Interfaces;
using Cyritor.Shared.Interfaces.Dto;

namespace Cyritor.Shared
{
    [MessagePackObject]
    [DataScope(DataScope.User)]
    public class MetaDataDto : IGetDto, ICacheable
    {
        [Key(0)]
        public string Id { get; set; }
        [Key(1)]
        public string ProjectId { get; set; }
        [Key(4)]
        public string Name { get; set; }
        [Key(5)]
        public string Abbreviation { get; set; }
        /// <summary>
        /// TimeStamp sits at key 13 and keys 2, 3 and 6 to 12 are unused; renumbering any key
        /// changes the wire layout.
        /// </summary>
        [Key(13)]
        public DateTime TimeStamp { get; set; }
    }
}
