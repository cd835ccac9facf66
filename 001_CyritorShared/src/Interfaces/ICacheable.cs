namespace Cyritor.Shared.Interfaces
{
    /// <summary>
    /// Marks a DTO that the client may keep in its cache.
    /// </summary>
    public interface ICacheable
    {
    }
}
