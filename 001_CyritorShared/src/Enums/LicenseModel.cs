namespace Cyritor.Shared.Enums
{
    public enum LicenseModel
    {
    }
}
