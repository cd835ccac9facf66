namespace Cyritor.Shared.Interfaces.Descriptors
{
    /// <summary>
    /// Marks a DTO that creates a descriptor.
    /// </summary>
    public interface ICreateDescriptorDto
    {
    }
}
