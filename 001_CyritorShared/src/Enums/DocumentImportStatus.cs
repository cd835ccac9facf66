namespace Cyritor.Shared.Enums
{
    public enum DocumentImportStatus
    {
    }
}
