namespace Cyritor.Shared.Enums
{
    public enum TimeFrame
    {
    }
}
