namespace Cyritor.Shared
{
    public enum CameraType
    {
    }
}
