namespace Cyritor.Shared
{
    public enum IssueVisibility
    {
    }
}
