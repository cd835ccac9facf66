namespace Cyritor.Shared.Enums
{
    public enum PropertyListBaseType
    {
    }
}
