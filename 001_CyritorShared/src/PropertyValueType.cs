namespace Cyritor.Shared
{
    public enum PropertyValueType
    {
    }
}
