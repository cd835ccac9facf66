namespace Cyritor.Shared
{
    public enum ProcessStatus
    {
    }
}
