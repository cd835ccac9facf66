/*
 * Groups an array of ChangeDto entries under an id and timestamp, linking a last model id to a
 * current one, as a cacheable MessagePack object with integer keys.
 */
using System;
using MessagePack;
using Cyritor.Shared.Interfaces;
using Cyritor.Shared.Interfaces.Dto;

namespace Cyritor.Shared
{
    [MessagePackObject]
    public class ChangeSetDto : IGetDto, ICacheable
    {
        [Key(0)]
        public string Id { get; set; }
        [Key(1)]
        public DateTime TimeStamp { get; set; }
        [Key(2)]
        public string LastModelId { get; set; }
        [Key(3)]
        public string CurrentModelId { get; set; }
        [Key(4)]
        public ChangeDto[] Changes { get; set; }
    }
}
