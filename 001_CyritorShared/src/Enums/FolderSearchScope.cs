namespace Cyritor.Shared.Enums
{
    public enum FolderSearchScope
    {
    }
}
