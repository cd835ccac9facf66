namespace Cyritor.Shared.Interfaces.Dto
{
    /// <summary>
    /// Marks a DTO that is sent with POST.
    /// </summary>
    public interface IPostDto
    {
    }
}
