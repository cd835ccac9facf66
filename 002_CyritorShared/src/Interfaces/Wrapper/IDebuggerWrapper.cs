namespace Cyritor.Shared.Interfaces.Wrapper
{
    public interface IDebuggerWrapper
    {
        bool IsAttached { get; }
    }
}
