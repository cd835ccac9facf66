/*
 * Paired calls that start and stop watching an import identified by its upload handle.
 */
using System.Threading.Tasks;

namespace Cyritor.Shared.Interfaces
{
    public interface IImportHubReceiveFromClient
    {
        Task WatchIfcImportAsync(string uploadHandle);

        Task StopWatchingIfcImportAsync(string uploadHandle);
    }
}
