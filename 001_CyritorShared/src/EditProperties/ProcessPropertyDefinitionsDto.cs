/*
 * Property definitions of the entity named by Id, with a TimeStamp. The key layout matches the
 * assignment DTOs, and only the list's element type differs.
 */
using System;
using System.Collections.Generic;

using MessagePack;

using Cyritor.Shared.Attributes;
using Cyritor.Shared.Interfaces.Dto;

namespace Cyritor.Shared.EditProperties
{
    [MessagePackObject]
    public class ProcessPropertyDefinitionsDto : IGetDto
    {
        [Key(0)]
        public string Id { get; set; }

        [Key(1)]
        public IReadOnlyList<PropertyDefinitionDto> PropertyDefinitions { get; set; }

        [Key(2)]
        public DateTime TimeStamp { get; set; }
    }
}
