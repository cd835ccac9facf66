namespace Cyritor.Shared.Interfaces.Dto
{
    /// <summary>
    /// Marks a DTO that is sent with PUT.
    /// </summary>
    public interface IPutDto
    {
    }
}
