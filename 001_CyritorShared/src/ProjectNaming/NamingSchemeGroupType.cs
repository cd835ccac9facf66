namespace Cyritor.Shared.ProjectNaming
{
    public enum NamingSchemeGroupType
    {
    }
}
