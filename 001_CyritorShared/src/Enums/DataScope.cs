namespace Cyritor.Shared.Enums
{
    public enum DataScope
    {
        None,
        User,
    }
}
