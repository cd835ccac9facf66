namespace Cyritor.Shared.Descriptors
{
    public enum LabelType
    {
    }
}
