namespace Cyritor.Shared.ProjectNaming
{
    public enum ProjectNamingGroupSeparatorType
    {
    }
}
