/*
 * Same shape and keys as ProcessPropertyAssignmentsDto: an Id, a list of property assignments and
 * a TimeStamp. Both serialize to the same three-slot array.
 */
using System;
using System.Collections.Generic;

using MessagePack;

using Cyritor.Shared.Attributes;
using Cyritor.Shared.Interfaces.Dto;

namespace Cyritor.Shared.EditProperties
{
    [MessagePackObject]
    public class ProcessPropertyAssignmentsUpdateDto : IGetDto
    {
        [Key(0)]
        public string Id { get; set; }

        [Key(1)]
        public IReadOnlyList<PropertyAssignmentDto> PropertyAssignments { get; set; }

        [Key(2)]
        public DateTime TimeStamp { get; set; }

    }
}
