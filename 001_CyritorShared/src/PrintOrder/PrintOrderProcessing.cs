namespace Cyritor.Shared.PrintOrder
{
    public enum PrintOrderProcessing
    {
    }
}
