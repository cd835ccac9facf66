/*
 * New statuses for several property assignments of the entity named by Id, one
 * UpdatePropertyAssignmentStatusDto per assignment.
 */
using System.Collections.Generic;

using MessagePack;

using Cyritor.Shared.Attributes;
using Cyritor.Shared.Interfaces.Dto;

namespace Cyritor.Shared.EditProperties
{
    [MessagePackObject]
    public class UpdateProcessPropertyAssignmentsStatusDto : IPutDto
    {
        [Key(0)]
        public string Id { get; set; }

        [Key(1)]
        public IReadOnlyList<UpdatePropertyAssignmentStatusDto> PropertyAssignments { get; set; }
    }
}
