/*
 * Exposes one read-only application path to client code.
 */
namespace Cyritor.Shared.Interfaces
{
    public interface IClientConfiguration
    {
        string AppPath { get; }
    }
}
