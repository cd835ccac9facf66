/*
 * Holds the log of one issue as a list of IssueLogEntryDto items under an id and timestamp.
 */
using System;
using System.Collections.Generic;
using MessagePack;
using Cyritor.Shared.Interfaces;
using Cyritor.Shared.Interfaces.Dto;
using Cyritor.Shared.IssueLogEntryDtos;

namespace Cyritor.Shared
{
    [MessagePackObject]
    public class IssueLogDto : IGetDto, ICacheable
    {
        [Key(0)]
        public string Id { get; set; }
        [Key(1)]
        public DateTime TimeStamp { get; set; }
        /// <summary>
        /// A mutable List, so entries can be appended in place.
        /// </summary>
        [Key(2)]
        public List<IssueLogEntryDto> IssueLogEntries { get; set; }
        [Key(3)]
        public string IssueId { get; set; }
    }
}
