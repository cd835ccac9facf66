namespace Cyritor.Shared.IssueLogEntryDtos
{
    public enum IssueLogEntryType
    {
    }
}
