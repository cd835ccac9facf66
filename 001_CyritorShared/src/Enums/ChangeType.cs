namespace Cyritor.Shared.Enums
{
    public enum ChangeType
    {
    }
}
