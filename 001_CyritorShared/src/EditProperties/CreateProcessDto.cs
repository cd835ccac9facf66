/*
 * Request to create a process in a project with a name, the people involved, an optional due date
 * and discipline, building and floor metadata ids. DueDate is nullable, so a process can be
 * created without one.
 */
using System;
using System.Collections.Generic;

using MessagePack;

using Cyritor.Shared.Attributes;
using Cyritor.Shared.Interfaces.Dto;

namespace Cyritor.Shared.EditProperties
{
    [MessagePackObject]
    public class CreateProcessDto : IPostDto
    {
        [Key(0)]
        public string Name { get; set; }

        [Key(1)]
        public string ProjectId { get; set; }

        [Key(2)]
        public IReadOnlyList<ProcessPersonDto> Persons { get; set; }

        [Key(3)]
        public DateTime? DueDate { get; set; }

        [Key(4)]
        public string DisciplineMetaDataId { get; set; }

        [Key(5)]
        public string BuildingMetaDataId { get; set; }

        [Key(6)]
        public string FloorMetaDataId { get; set; }
    }
}
