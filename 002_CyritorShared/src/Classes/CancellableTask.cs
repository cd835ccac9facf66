using System;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Threading.Tasks;

namespace Cyritor.Shared.Classes
{
    /// <summary>
    /// Helper for task cancellation
    /// </summary>
    public class CancellableTask
    {
        /// <summary>
        /// Returns a number indicating how often the task has been canceled during the lifetime of this object instance.
        /// </summary>
        public int CanceledCount { get; private set; } = 0;


        /// <summary>
        /// Returns a number indicating how often the task has completed during the lifetime of this object instance.
        /// </summary>
        public int CompletedCount { get; private set; } = 0;


        /// <summary>
        /// This is only the latest run; awaiting it does not wait for runs started afterwards.
        /// </summary>
        public Task Task => m_task;


        /// <summary>
        /// Creates a new CancellableTask
        /// </summary>
        public CancellableTask()
        {
            m_tokenLock = new object();
            // Starting with a completed task lets Cancel, CancelAsync and await return at once
            // before any run.
            m_task = Task.CompletedTask;
        }


        /// <summary>
        /// Creates a new CancellableTask from an synchronous action.
        /// </summary>
        /// <param name="action">The action to invoke (synchronous)</param>
        /// <param name="callingFile">Default: name of the caller class file for logging purposes</param>
        /// <param name="callingLine">Default: call line number in calling class file for logging purposes</param>
        public static CancellableTask Run(Action<CancellationToken> action, [CallerFilePath] string callingFile = null, [CallerLineNumber] int callingLine = -1)
        {
            var result = new CancellableTask();
            // The run is started and not awaited here; await the returned instance to observe
            // completion.
            result.RunAsync(action, default, callingFile, callingLine);
            return result;
        }


        /// <summary>
        /// Creates a new CancellableTask from an asynchronous action
        /// </summary>
        /// <param name="asyncAction"></param>
        /// <param name="callingFile">Default: name of the caller class file for logging purposes</param>
        /// <param name="callingLine">Default: call line number in calling class file for logging purposes</param>
        public static CancellableTask Run(Func<CancellationToken, Task> asyncAction, [CallerFilePath] string callingFile = null, [CallerLineNumber] int callingLine = -1)
        {
            var result = new CancellableTask();
            result.RunAsync(asyncAction, default, callingFile, callingLine);
            return result;
        }


        /// <summary>
        /// Runs the specified operation and cancel the previous one
        /// </summary>
        /// <param name="action">The action to invoke (synchronous)</param>
        /// <param name="token">(Optional) The cancellation token which should cancel this task</param>
        /// <param name="callingFile">Default: name of the caller class file for logging purposes</param>
        /// <param name="callingLine">Default: call line number in calling class file for logging purposes</param>
        public Task RestartAsync(Action<CancellationToken> action, CancellationToken token = default, [CallerFilePath] string callingFile = null, [CallerLineNumber] int callingLine = -1) => RunAsync(action, token, callingFile, callingLine);


        /// <summary>
        /// Runs the specified operation and cancel the previous one
        /// </summary>
        /// <param name="asyncAction">The action to invoke (either synchronous or asynchronous)</param>
        /// <param name="token">(Optional) The cancellation token which should cancel this task</param>
        /// <param name="callingFile">Default: name of the caller class file for logging purposes</param>
        /// <param name="callingLine">Default: call line number in calling class file for logging purposes</param>
        public Task RestartAsync(Func<CancellationToken, Task> asyncAction, CancellationToken token = default, [CallerFilePath] string callingFile = null, [CallerLineNumber] int callingLine = -1) => RunAsync(asyncAction, token, callingFile, callingLine);


        /// <summary>
        /// Runs the specified operation and cancel the previous one
        /// </summary>
        /// <param name="asyncAction">The action to invoke (either synchronous or asynchronous)</param>
        /// <param name="token">(Optional) The cancellation token which should cancel this task</param>
        /// <param name="callingFile">Default: name of the caller class file for logging purposes</param>
        /// <param name="callingLine">Default: call line number in calling class file for logging purposes</param>
        public void Restart(Func<CancellationToken, Task> asyncAction, CancellationToken token = default, [CallerFilePath] string callingFile = null, [CallerLineNumber] int callingLine = -1) => RunAsync(asyncAction, token, callingFile, callingLine);


        /// <summary>
        /// Runs the specified operation and cancel the previous one
        /// </summary>
        /// <param name="action">The action to invoke (synchronous)</param>
        /// <param name="token">(Optional) The cancellation token which should cancel this task</param>
        /// <param name="callingFile">Default: name of the caller class file for logging purposes</param>
        /// <param name="callingLine">Default: call line number in calling class file for logging purposes</param>
        public void Restart(Action<CancellationToken> action, CancellationToken token = default, [CallerFilePath] string callingFile = null, [CallerLineNumber] int callingLine = -1) => RunAsync(action, token, callingFile, callingLine);


        /// <summary>
        /// Cancels this task by triggering the Cancel() method from the CancellationTokenSource
        /// </summary>
        public void Cancel()
        {
            // Cancel only signals the current source; it does not wait. m_tokenSource is null once
            // a run has finished its cleanup.
            if (m_task == null) return;
            if (!m_task.IsCompleted)
            {
                lock (m_tokenLock)
                {
                    m_tokenSource?.Cancel();
                }
            }
        }


        /// <summary>
        /// Cancels this task by triggering the Cancel() method from the CancellationTokenSource
        /// </summary>
        public Task CancelAsync()
        {
            if (m_task == null) return Task.CompletedTask;
            if (!m_task.IsCompleted)
            {
                lock (m_tokenLock)
                {
                    m_tokenSource?.Cancel();
                }
            }
            // Cancellation is caught inside the run, so this task completes normally after a
            // cancel unless the action threw another exception.
            return m_task;
        }


        /// <summary>
        /// Makes the instance awaitable directly, e.g. "await cancellableTask".
        /// </summary>
        public TaskAwaiter GetAwaiter() => (m_task?.GetAwaiter() ?? Task.CompletedTask.GetAwaiter());


        private Task RunAsync(Action<CancellationToken> action, CancellationToken token, string callingFile, int callingLine)
        {
            CancellationTokenSource linkedSource, tokenSource;
            Task previousTask;

            // Swapping the token source and replacing m_task under one lock keeps two concurrent
            // restarts from capturing the same previous task and both running at once.
            lock (m_tokenLock)
            {
                SetupTokens(out tokenSource, out linkedSource, out previousTask, token);

                // The outer token is not handed to Task.Run, so the body always runs: an already
                // cancelled token is seen there, after the previous run, and the sources disposed.
                m_task = Task.Run(async () =>
                {
                    try
                    {
                        //link the cancellationtokensource token with the provided inner token
                        var usedToken = linkedSource?.Token ?? tokenSource.Token;

                        //ensure previous task has been completed if there was one
                        if (previousTask != null)
                            await EnsureCompletedAsync(previousTask);

                        //...assert it is not already canceled!
                        usedToken.ThrowIfCancellationRequested();

                        //call the delegate
                        action.Invoke(usedToken);

                        //assert even it is not canceled, it still could have been canceled in the meantime :-)
                        usedToken.ThrowIfCancellationRequested();

                        CompletedCount++;
                    }
                    catch (OperationCanceledException)
                    {
                        // Task was cancelled
                        CanceledCount++;
                    }
                    catch (Exception ex)
                    {
                        Log.Error("unhandled exception occured in cancellable task: ", ex, string.Empty, callingFile, callingLine);
                        // Rethrowing faults this run; the next run swallows that fault when it
                        // awaits it.
                        throw;
                    }
                    finally
                    {
                        //cleanup
                        //includes dispose of CancellationTokenSource objects
                        Dispose(tokenSource, linkedSource);
                    }
                });

                return m_task;
            }
        }


        private Task RunAsync(Func<CancellationToken, Task> asyncAction, CancellationToken token, string callingFile, int callingLine)
        {
            CancellationTokenSource linkedSource, tokenSource;
            Task previousTask;

            lock (m_tokenLock)
            {
                SetupTokens(out tokenSource, out linkedSource, out previousTask, token);

                m_task = Task.Run(async () =>
                {
                    try
                    {
                        //link the cancellationtokensource token with the provided inner token
                        var usedToken = linkedSource?.Token ?? tokenSource.Token;

                        //ensure previous task has been completed if there was one
                        if (previousTask != null)
                            await EnsureCompletedAsync(previousTask);

                        //...assert it is not already canceled!
                        usedToken.ThrowIfCancellationRequested();

                        //call the delegate
                        await asyncAction.Invoke(usedToken);

                        //assert even it is not canceled, it still could have been canceled in the meantime :-)
                        usedToken.ThrowIfCancellationRequested();

                        CompletedCount++;
                    }
                    catch (OperationCanceledException)
                    {
                        // Task was cancelled
                        CanceledCount++;
                    }
                    catch (Exception ex)
                    {
                        Log.Error("unhandled exception occured in cancellable task ", ex, string.Empty, callingFile, callingLine);
                        throw;
                    }
                    finally
                    {
                        //includes dispose of CancellationTokenSource objects
                        Dispose(tokenSource, linkedSource);
                    }
                });

                return m_task;
            }
        }


        private void SetupTokens(out CancellationTokenSource tokenSource, out CancellationTokenSource linkedSource, out Task previousTask, CancellationToken outerToken = default)
        {
            //when cancel function is called while the previous task is still running, the CancellationTokenSource of that running task has to be triggered and awaited before starting the new task
            //example:
            //user clicks "next page button"-> fires cancellable dowload task1->user clicks "next page button" while download task1 is still running -> the action of task1 must be cancelled and task1 should be awaited before starting task2 to download the second page 
            //on success (without cancelling an ongoing task) a CancellableTask-instance can be awaited like a regular task
            //in case the CancellableTask is cancelled manually no exception is thrown and the calling method will execute like the action ended successfully
            tokenSource = new CancellationTokenSource();
            // A linked source exists only when an outer token is given; cancelling either the
            // restart source or the outer token then cancels the run.
            linkedSource = (outerToken != default ? CancellationTokenSource.CreateLinkedTokenSource(tokenSource.Token, outerToken) : null);
            // The previous run is cancelled before its source is replaced; the new run then awaits
            // that task before invoking its own delegate.
            m_tokenSource?.Cancel();
            m_tokenSource = tokenSource;
            m_linkedSource = linkedSource;
            // Captured under the lock, so each run waits exactly for its predecessor. Runs
            // therefore execute one after another, never overlapping.
            previousTask = m_task;
        }


        private void Dispose(CancellationTokenSource tokenSource, CancellationTokenSource linkedSource)
        {
            lock (m_tokenLock)
            {
                // Clear the fields only if they still belong to this run, so a finishing older run
                // cannot drop the source of a newer one.
                if (m_tokenSource == tokenSource) m_tokenSource = null;
                if (m_linkedSource == linkedSource) m_linkedSource = null;
            }
            tokenSource.Dispose();
            linkedSource?.Dispose();
        }


        /// <summary>
        /// Faults and cancellation of the previous run are swallowed so they cannot abort the next
        /// run; faults were already logged inside that run.
        /// </summary>
        private static async Task EnsureCompletedAsync(Task task)
        {
            if (task == null) return;
            if (task.IsCompleted) return;
            try
            {
                await task;
            }
            catch { }
        }


        private Task m_task;
        private CancellationTokenSource m_tokenSource, m_linkedSource;
        private readonly object m_tokenLock;
    }
}
