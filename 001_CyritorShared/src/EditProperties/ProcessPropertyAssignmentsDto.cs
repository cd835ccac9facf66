/*
 * Property assignments of the entity named by Id with a TimeStamp, on keys 0 to 2 like the update
 * and definitions DTOs.
 */
using System;
using System.Collections.Generic;

using MessagePack;

using Cyritor.Shared.Attributes;
using Cyritor.Shared.Interfaces.Dto;

namespace Cyritor.Shared.EditProperties
{
    [MessagePackObject]
    public class ProcessPropertyAssignmentsDto : IGetDto
    {
        [Key(0)]
        public string Id { get; set; }

        [Key(1)]
        public IReadOnlyList<PropertyAssignmentDto> PropertyAssignments { get; set; }

        [Key(2)]
        public DateTime TimeStamp { get; set; }
    }
}
