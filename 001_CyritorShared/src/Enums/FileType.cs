namespace Cyritor.Shared.Enums
{
    public enum FileType
    {
    }
}
