namespace Cyritor.Shared.PrintOrder
{
    public enum DeliveryMethod
    {
    }
}
