namespace Cyritor.Shared.Enums
{
    public enum LinkedIssuesScope
    {
    }
}
