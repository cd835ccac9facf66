/*
 * Changes to the process named by Id: a new name, people and due date. The discipline, building
 * and floor ids of the create request are not part of it.
 */
using System;
using System.Collections.Generic;

using MessagePack;

using Cyritor.Shared.Attributes;
using Cyritor.Shared.Interfaces.Dto;

namespace Cyritor.Shared.EditProperties
{
    [MessagePackObject]
    public class UpdateProcessDto : IPutDto
    {
        [Key(0)]
        public string Id { get; set; }

        [Key(1)]
        public string Name { get; set; }

        [Key(2)]
        public IReadOnlyList<ProcessPersonDto> Persons { get; set; }

        [Key(3)]
        public DateTime? DueDate { get; set; }
    }
}
