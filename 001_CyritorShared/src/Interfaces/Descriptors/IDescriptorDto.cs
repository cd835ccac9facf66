namespace Cyritor.Shared.Interfaces.Descriptors
{
    /// <summary>
    /// Marks a descriptor read from the API.
    /// </summary>
    public interface IDescriptorDto
    {
    }
}
