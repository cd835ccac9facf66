namespace Cyritor.Shared.Folder
{
    public enum FolderAccessType
    {
    }
}
