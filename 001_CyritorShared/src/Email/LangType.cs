namespace Cyritor.Shared.Email
{
    public enum LangType
    {
    }
}
