namespace Cyritor.Shared
{
    public enum Logical
    {
    }
}
