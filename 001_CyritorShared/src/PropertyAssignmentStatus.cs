namespace Cyritor.Shared
{
    public enum PropertyAssignmentStatus
    {
    }
}
