/*
 * Request body for creating a plain descriptor, holding only the owning project id and a name.
 */
using MessagePack;

using Cyritor.Shared.Interfaces.Descriptors;

namespace Cyritor.Shared.Descriptors
{
    [MessagePackObject]
    public class CreateDescriptorDto : ICreateDescriptorDto
    {
        [Key(1)]
        public string ProjectId { get; set; } = string.Empty;

        [Key(2)]
        public string Name { get; set; } = string.Empty;
    }
}
