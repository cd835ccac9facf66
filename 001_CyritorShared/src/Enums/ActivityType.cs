namespace Cyritor.Shared.Enums
{
    public enum ActivityType
    {
    }
}
