using System;
using System.Threading.Tasks;

namespace Cyritor.Shared.Interfaces
{
    /// <summary>
    /// Runs background work for TaskHelper; exceptions are logged, not passed on.
    /// </summary>
    public interface ITaskRunner
    {
        Task RunAsync(Func<Task> action, string callingFile = "", string callerMember = "", int callingLine = -1);

        Task<TResult> RunAsync<TResult>(Func<Task<TResult>> action, string callingFile = "", string callerMember = "", int callingLine = -1);

        Task RunAsync(Action action, string callingFile = "", string callerMember = "", int callingLine = -1);
    }
}
