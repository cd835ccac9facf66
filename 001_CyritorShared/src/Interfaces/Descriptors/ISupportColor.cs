namespace Cyritor.Shared.Interfaces.Descriptors
{
    /// <summary>
    /// Marks a descriptor that carries a colour.
    /// </summary>
    public interface ISupportColor
    {
    }
}
