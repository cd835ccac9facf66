namespace Cyritor.Shared.ProjectNaming
{
    public enum NamingSchemeDateType
    {
    }
}
