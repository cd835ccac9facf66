/*
 * Carries a batch of property definitions for the entity named by Id, each described by a
 * CreatePropertyDefinitionDto.
 */
using System.Collections.Generic;

using MessagePack;

using Cyritor.Shared.Attributes;
using Cyritor.Shared.Interfaces.Dto;

namespace Cyritor.Shared.EditProperties
{
    [MessagePackObject]
    public class CreateProcessPropertyDefinitionsDto : IPostDto
    {
        [Key(0)]
        public string Id { get; set; }

        [Key(1)]
        public IReadOnlyList<CreatePropertyDefinitionDto> PropertyDefinitions { get; set; }
    }
}
