/*
 * Describes a work phase by id, name and timestamp for MessagePack transfer.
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
    public class WorkPhaseDto : IGetDto, ICacheable
    {
        [Key(0)]
        public string Id { get; set; }

        /// <summary>
        /// Only reads TimeStamp and is excluded from serialization, so key 13 alone carries the
        /// value.
        /// </summary>
        [IgnoreMember]
        public DateTime? EditDate { get => TimeStamp; }

        [Key(4)]
        public string Name { get; set; }

        [Key(13)]
        public DateTime TimeStamp { get; set; }
    }
}
