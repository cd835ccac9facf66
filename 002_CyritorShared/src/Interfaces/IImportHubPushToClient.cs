/*
 * Single callback reporting import progress as a percent for an upload handle.
 */
using System.Threading.Tasks;

namespace Cyritor.Shared.Interfaces
{
    public interface IImportHubPushToClient
    {
        Task OnIfcImportProgressReportAsync(string uploadHandle, double percent);
    }
}
