/*
 * Sets the ProcessStatus of the process identified by Id, using keys 0 and 1.
 */
using MessagePack;

using Cyritor.Shared.Attributes;
using Cyritor.Shared.Interfaces.Dto;

namespace Cyritor.Shared.EditProperties
{
    [MessagePackObject]
    public class UpdateProcessStatusDto : IPutDto
    {
        [Key(0)]
        public string Id { get; set; }

        [Key(1)]
        public ProcessStatus Status { get; set; }
    }
}
