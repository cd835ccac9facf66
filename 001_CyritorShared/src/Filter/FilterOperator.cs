namespace Cyritor.Shared.Filter
{
    public enum FilterOperator
    {
    }
}
