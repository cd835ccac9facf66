namespace Cyritor.Shared.Enums.Sync
{
    public enum OperationType
    {
    }
}
