namespace Cyritor.Shared
{
    public enum RoleAction
    {
    }
}
