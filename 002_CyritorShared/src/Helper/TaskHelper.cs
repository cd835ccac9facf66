/*
 * Runs work on the thread pool through a replaceable ITaskRunner, capturing the caller's file,
 * member and line so failures can be logged with their origin. The built-in runner wraps each
 * action in Task.Run and catches every exception, logging cancellations as information and
 * anything else as errors, so the tasks it returns complete without faulting. The static Run
 * methods start work and drop the task, while the RunAsync methods return it. Two task extensions
 * report completion progress over a list and await a task while swallowing its exception.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using Cyritor.Shared.Classes;
using Cyritor.Shared.Interfaces;

namespace Cyritor.Shared.Helper
{
    public static class TaskHelper
    {
        public const int PROGRESS_INTERVAL = 100;

        /// <summary>
        /// Created lazily by Runner on first read, unless a different runner was assigned through
        /// the setter.
        /// </summary>
        private static ITaskRunner s_taskRunner;

        public static ITaskRunner Runner
        {
            get
            {
                // Double-checked creation under s_lock, so concurrent first reads build one
                // TaskRunner; the setter assigns without the lock.
                if (s_taskRunner == null)
                {
                    lock (s_lock)
                    {
                        if (s_taskRunner == null)
                        {
                            s_taskRunner = new TaskRunner();
                        }
                    }
                }

                return s_taskRunner;
            }
            set => s_taskRunner = value;
        }

        /// <summary>
        /// Static field initializers run before any static member is used, so this lock exists
        /// before Runner's getter first needs it, even though it is declared after it.
        /// </summary>
        private static object s_lock = new object();

        private class TaskRunner : ITaskRunner
        {
            /// <summary>
            /// The caller-info parameters default to empty values here; the static wrappers fill
            /// them through compiler caller attributes.
            /// </summary>
            public Task RunAsync(Func<Task> action, string callingFile = "", string callerMember = "", int callingLine = -1)
            {
                return Task.Run(
                    async () =>
                    {
                        try
                        {
                            // The inner delegate awaits action, so exceptions thrown after its
                            // first await are caught as well as synchronous ones.
                            await action();
                        }
                        catch (OperationCanceledException ex)
                        {
                            Log.Information("{callingFile}:{callingLine} task canceled: {ex}",
                                ex,
                                callerMember,
                                callingFile,
                                callingLine);
                        }
                        catch (Exception ex)
                        {
                            Log.Error("{callingFile}:{callingLine} unhandled exception occured in task-helper: {ex}",
                                ex,
                                callerMember,
                                callingFile,
                                callingLine);
                        }
                    });
            }

            public Task<TResult> RunAsync<TResult>(Func<Task<TResult>> action, string callingFile = "", string callerMember = "", int callingLine = -1)
            {
                return Task.Run(
                    async () =>
                    {
                        // On cancellation or any other exception the task still completes, with
                        // default(TResult) as its result, such as null or 0.
                        TResult result = default(TResult);
                        try
                        {
                            result = await action();
                        }
                        catch (OperationCanceledException ex)
                        {
                            Log.Information("{callingFile}:{callingLine} task canceled: {ex}",
                                ex,
                                callerMember,
                                callingFile,
                                callingLine);
                        }
                        catch (Exception ex)
                        {
                            Log.Error("{callingFile}:{callingLine} unhandled exception occured in task-helper: {ex}",
                                ex,
                                callerMember,
                                callingFile,
                                callingLine);
                        }

                        return result;
                    });
            }

            public Task RunAsync(Action action, string callingFile = "", string callerMember = "", int callingLine = -1)
            {
                return Task.Run(() =>
                {
                    try
                    {
                        // Synchronous variant: the action runs on a pool thread, and any exception
                        // is logged instead of faulting the returned task.
                        action();
                    }
                    catch (OperationCanceledException ex)
                    {
                        Log.Information("Task canceled: ",
                            ex,
                            callerMember,
                            callingFile,
                            callingLine);
                    }
                    catch (Exception ex)
                    {
                        Log.Error("Unhandled exception occured in task-helper: ",
                            ex,
                            callerMember,
                            callingFile,
                            callingLine);
                    }
                });
            }
        }

        public static void Run(Func<Task> action, [CallerFilePath] string callingFile = null, [CallerMemberName] string callerMember = null, [CallerLineNumber] int callingLine = -1)
        {
            // Fire-and-forget: the returned task is discarded, so the caller cannot await it and
            // failures reach only the log.
            Runner.RunAsync(action, callingFile, callerMember, callingLine);
        }

        public static void Run(Action action, [CallerFilePath] string callingFile = null, [CallerMemberName] string callerMember = null, [CallerLineNumber] int callingLine = -1)
        {
            Runner.RunAsync(action, callingFile, callerMember, callingLine);
        }

        /// <summary>
        /// The caller-info attributes make the compiler pass the source location of the call, which
        /// is forwarded to the runner for logging.
        /// </summary>
        public static Task RunAsync(Func<Task> action, [CallerFilePath] string callingFile = null, [CallerMemberName] string callerMember = null, [CallerLineNumber] int callingLine = -1)
        {
            return Runner.RunAsync(action, callingFile, callerMember, callingLine);
        }

        public static Task<TResult> RunAsync<TResult>(Func<Task<TResult>> action, [CallerFilePath] string callingFile = null, [CallerMemberName] string callerMember = null, [CallerLineNumber] int callingLine = -1)
        {
            return Runner.RunAsync(action, callingFile, callerMember, callingLine);
        }

        public static Task RunAsync(Action action, [CallerFilePath] string callingFile = null, [CallerMemberName] string callerMember = null, [CallerLineNumber] int callingLine = -1)
        {
            return Runner.RunAsync(action, callingFile, callerMember, callingLine);
        }

        public static async Task WhenAllWithProgress(this List<Task> tasks, IProgress<double> progress)
        {
            // total is fixed before the loop; completed tasks are then removed from the caller's
            // own list, so the list is shorter afterwards.
            int total = tasks.Count;
            // Faulted and canceled tasks count as completed, and their exceptions are not rethrown
            // here. An empty list skips the loop and reports 1 at once.
            while (!tasks.TrueForAll(task => task.IsCompleted))
            {
                await Task.WhenAny(tasks);
                // Reports removed tasks plus those completed now, over total: with 4 tasks, if one
                // removal leaves 3 of which 1 is complete, the report is (4 - 3 + 1) / 4 = 0.5.
                progress.Report((total - tasks.Count + tasks.Count(t => t.IsCompleted)) / (double)total);
                tasks.RemoveAll(task => task.IsCompleted);
            }

            progress.Report(1);
        }

        public static async Task EnsureCompletedAsync(this Task task)
        {
            try
            {
                // Any exception from the task, including cancellation, is logged and swallowed, so
                // this method always completes normally.
                await task;
            }
            catch (Exception e)
            {
                Log.Information("Ensure completed Task: ", e);
            }
        }
    }
}
