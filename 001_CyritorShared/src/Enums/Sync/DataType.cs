namespace Cyritor.Shared.Enums.Sync
{
    public enum DataType
    {
    }
}
