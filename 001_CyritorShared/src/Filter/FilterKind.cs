namespace Cyritor.Shared.Filter
{
    public enum FilterKind
    {
    }
}
