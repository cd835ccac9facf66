namespace Cyritor.Shared.Enums
{
    public enum StampPosition
    {
    }
}
