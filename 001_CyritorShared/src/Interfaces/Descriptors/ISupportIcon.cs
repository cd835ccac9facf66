namespace Cyritor.Shared.Interfaces.Descriptors
{
    /// <summary>
    /// Marks a descriptor that carries an icon.
    /// </summary>
    public interface ISupportIcon
    {
    }
}
