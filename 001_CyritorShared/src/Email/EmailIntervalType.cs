namespace Cyritor.Shared.Email
{
    public enum EmailIntervalType
    {
        Daily,
        Weekly,
    }
}
