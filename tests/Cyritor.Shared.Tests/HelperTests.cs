/*
 * Unit tests for the shared helper types; none of them start a server. They cover restart ordering
 * and counters of CancellableTask, exception logging and progress in TaskHelper, the LinqHelper
 * extensions, Url.Combine, TypeHelper scope lookup, LockedHashSet, EndpointMapper,
 * EndlessRetryPolicy and HttpRetryMessageHandler. Small fakes record what the code under test
 * does: ListProgress keeps each progress value, ListSink captures Serilog events once installed as
 * the global logger, and FailOnceHandler throws on its first send only.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;
using Cyritor.Shared.Classes;
using Cyritor.Shared.Descriptors;
using Cyritor.Shared.EditProperties;
using Cyritor.Shared.Enums;
using Cyritor.Shared.Helper;
using Cyritor.Shared.Ifc;
using Cyritor.Shared.Issues;
using Microsoft.AspNetCore.SignalR.Client;
using Serilog;
using Serilog.Core;
using Serilog.Events;
using Xunit;

namespace Cyritor.Shared.Tests
{
    public class HelperTests
    {
        /// <summary>
        /// Keeps every reported value in order, so the test can check that the last one is 1 and
        /// none leaves the range 0 to 1.
        /// </summary>
        private class ListProgress : IProgress<double>
        {
            public List<double> Reports { get; } = new List<double>();

            public void Report(double value) => Reports.Add(value);
        }

        /// <summary>
        /// Used as the only sink of the global logger. Emit may run on other threads, hence the
        /// lock, which readers take too.
        /// </summary>
        private class ListSink : ILogEventSink
        {
            public List<LogEvent> Events { get; } = new List<LogEvent>();

            public void Emit(LogEvent logEvent)
            {
                lock (Events)
                {
                    Events.Add(logEvent);
                }
            }
        }

        /// <summary>
        /// The first send throws HttpRequestException synchronously, and every later send answers
        /// 200 OK without touching the network. Calls therefore counts how many attempts the
        /// wrapping handler made.
        /// </summary>
        private class FailOnceHandler : HttpMessageHandler
        {
            public int Calls { get; private set; }

            protected override Task<HttpResponseMessage> SendAsync(HttpRequestMessage request, CancellationToken cancellationToken)
                => ++Calls == 1
                    ? throw new HttpRequestException("down")
                    : Task.FromResult(new HttpResponseMessage(HttpStatusCode.OK));
        }

        [Fact]
        public async Task CancellableTask_RestartCancelsAndWaitsForTheRunningOne()
        {
            var firstEnded = false;
            var started = new TaskCompletionSource<bool>();
            // The first job blocks until it is cancelled and marks its end in finally; the
            // restarted job records whether that end had already happened.
            var task = CancellableTask.Run(async token =>
            {
                try
                {
                    started.SetResult(true);
                    await Task.Delay(Timeout.Infinite, token);
                }
                finally
                {
                    firstEnded = true;
                }
            });
            // Waiting for started makes sure the first job is running before the restart;
            // otherwise it could be cancelled before it began.
            await started.Task;

            var secondSawFirstEnded = false;
            // RestartAsync cancels the running job and waits for it to end before running the new
            // one, so the new job sees firstEnded as true. The counters then show one cancelled
            // run and one completed run.
            await task.RestartAsync(_ => secondSawFirstEnded = firstEnded);

            Assert.True(secondSawFirstEnded);
            Assert.Equal((1, 1), (task.CanceledCount, task.CompletedCount));
        }

        [Fact]
        public async Task CancellableTask_RapidRestarts_RunOneAfterAnother()
        {
            var started = new TaskCompletionSource<bool>();
            var gate = new TaskCompletionSource<bool>();
            var firstEnded = false;
            // This job ignores its token and ends only when gate opens, so the restarts issued
            // meanwhile have to queue behind it.
            var task = CancellableTask.Run(async _ =>
            {
                started.SetResult(true);
                await gate.Task;
                firstEnded = true;
            });
            await started.Task;

            // Both restarts get an already-cancelled token. The expected counts of 3 cancelled and
            // 1 completed mean the first job and these two count as cancelled, and only the last
            // restart counts as completed.
            task.Restart(_ => { }, new CancellationToken(true));
            task.Restart(_ => Task.CompletedTask, new CancellationToken(true));
            var lastSawFirstEnded = (bool?)null;
            var last = task.RestartAsync(_ =>
            {
                lastSawFirstEnded = firstEnded;
                return Task.CompletedTask;
            });
            // The pause gives the queued restarts time to run early; the later assertion shows
            // that the last one still waited for the first job to end.
            await Task.Delay(200);
            gate.SetResult(true);
            await last;

            Assert.True(lastSawFirstEnded);
            Assert.Equal((3, 1), (task.CanceledCount, task.CompletedCount));
        }

        [Fact]
        public async Task TaskHelper_LogsExceptions_AndReportsProgressUpToOne()
        {
            var sink = new ListSink();
            // Replaces the process-wide logger so that errors logged by TaskHelper land in the
            // sink.
            Log.Logger = new LoggerConfiguration().WriteTo.Sink(sink).CreateLogger();

            // RunAsync logs the exception at Error level instead of rethrowing it; the generic
            // form then returns default(int), which is 0.
            await TaskHelper.RunAsync(() => throw new InvalidOperationException("helper-boom"));
            var result = await TaskHelper.RunAsync<int>(() => throw new InvalidOperationException("helper-boom"));

            Assert.Equal(0, result);
            lock (sink.Events)
            {
                Assert.Equal(2, sink.Events.Count(e => e.Level == LogEventLevel.Error && e.RenderMessage().Contains("helper-boom")));
            }

            var gate = new TaskCompletionSource<bool>();
            // One task already finished, one waiting on gate and one short delay.
            var tasks = new List<Task> { Task.CompletedTask, gate.Task, Task.Delay(10) };
            var progress = new ListProgress();
            // WhenAllWithProgress removes tasks from the given list as they end and reports values
            // from 0 to 1, the last one being 1.
            var waiting = tasks.WhenAllWithProgress(progress);
            gate.SetResult(true);
            await waiting;

            Assert.Empty(tasks);
            Assert.Equal(1, progress.Reports.Last());
            Assert.All(progress.Reports, r => Assert.InRange(r, 0, 1));
        }

        [Fact]
        public void LinqHelper_SegmentsDistinctAndInclusiveIndexOf()
        {
            // Segments cuts the input into arrays of at most 2, so 5 items give lengths 2, 2 and
            // 1; an empty source gives no segments.
            Assert.Equal(new[] { 2, 2, 1 }, Enumerable.Range(0, 5).Segments(2).Select(s => s.Length));
            Assert.Empty(Array.Empty<int>().Segments(2));

            // On a duplicate key the first item wins: a1 and a2 both have the key 'a', and a1 is
            // kept.
            var distinct = new[] { "a1", "b1", "a2" }.ToDistinctDictionary(s => s[0]);
            Assert.Equal(new[] { "a1", "b1" }, distinct.Values);
            Assert.Equal("b1", new[] { "a1", "b1", "a2" }.ToDistinctDictionary(s => s[0], s => s)['b']);

            IReadOnlyList<int> list = Enumerable.Range(0, 10).ToArray();
            // The end is inclusive: start 4 with count 3 searches indices 4 through 7 and finds 7,
            // while count 2 stops at 6 and gives -1.
            Assert.Equal(7, list.IndexOf(x => x == 7, 4, 3));
            Assert.Equal(-1, list.IndexOf(x => x == 7, 4, 2));
            // The IEnumerable overload gives the same answers as the list overload.
            Assert.Equal(7, Enumerable.Range(0, 10).IndexOf(x => x == 7, 4, 3));
            Assert.Equal(-1, Enumerable.Range(0, 10).IndexOf(x => x == 7, 4, 2));
            // LastIndexOf walks backwards from 5 over 5, 4 and 3, so it finds 3 but not 2.
            Assert.Equal(3, list.LastIndexOf(x => x == 3, 5, 2));
            Assert.Equal(-1, list.LastIndexOf(x => x == 2, 5, 2));
            // An empty array has no index 0 to start from, so the start index is out of range.
            Assert.Throws<ArgumentOutOfRangeException>(() => Array.Empty<int>().LastIndexOf(x => true, 0));
        }

        [Fact]
        public void Url_Combine_PutsOneSlashAtEachSeam()
        {
            // At each join the slashes are trimmed and exactly one is put back, so a/ + /b + c
            // gives a/b/c. The double slash after the scheme is left alone, and no parts at all
            // give an empty string.
            Assert.Equal("a/b/c", Url.Combine("a/", "/b", "c"));
            Assert.Equal("http://h/api/issue", Url.Combine("http://h/api", "issue"));
            Assert.Equal(string.Empty, Url.Combine());
        }

        [Fact]
        public void TypeHelper_ScopeAndSubClasses()
        {
            // GetScope works from the type, either as a generic argument or from an instance.
            // UserDto and ProjectDto are user-scoped and IssueDto has no scope.
            Assert.Equal(DataScope.User, TypeHelper.GetScope<UserDto>());
            Assert.Equal(DataScope.User, new ProjectDto().GetScope());
            Assert.Equal(DataScope.None, TypeHelper.GetScope<IssueDto>());
            // Ordering by name makes the check independent of the order in which reflection lists
            // the types.
            Assert.Equal(new[] { typeof(IfcRelationPropertyDto), typeof(IfcStringPropertyDto) },
                typeof(IfcPropertyDto).GetSubClasses().OrderBy(t => t.Name));
        }

        [Fact]
        public void LockedHashSet_CanChangeWhileEnumerating()
        {
            // Removing and adding inside the foreach does not throw, unlike with HashSet. Each
            // item is replaced by item + 10, and the new items are not visited, otherwise 21 and
            // above would appear.
            var set = new LockedHashSet<int> { 1, 2, 3 };

            foreach (var item in set)
            {
                set.Remove(item);
                set.Add(item + 10);
            }

            Assert.Equal(new[] { 11, 12, 13 }, set.ToArray().OrderBy(i => i));
        }

        [Fact]
        public void EndpointMapper_WhichMapWins_AndUnmappedThrows()
        {
            // The Try lookups return null for a type without an entry, while GetMany and
            // GetDeleteMany throw NotSupportedException, as they do for LabelDto here.
            Assert.Equal("processnew", EndpointMapper.TryGetDeleteSingleEndpointFromType<ProcessDto>());
            Assert.Equal("propertyassignment", EndpointMapper.TryGetDeleteSingleEndpointFromType<ProcessPropertyAssignmentsDto>());
            Assert.Equal("processnew/status", EndpointMapper.TryGetSingleEndpointFromType<UpdateProcessStatusDto, ProcessDto>());
            Assert.Equal("processnew", EndpointMapper.GetManyEndpointFromType<ProcessDto, IssueDto>());
            Assert.Equal("issue", EndpointMapper.GetManyEndpointFromType<PersistDto.PersistIssueDto, IssueDto>());
            Assert.Null(EndpointMapper.TryGetSingleEndpointFromType<IssueDto>());
            Assert.Throws<NotSupportedException>(() => EndpointMapper.GetManyEndpointFromType<LabelDto>());
            Assert.Throws<NotSupportedException>(() => EndpointMapper.GetDeleteManyEndpointFromType<LabelDto>());
        }

        [Fact]
        public void EndlessRetryPolicy_NeverGivesUp()
        {
            // Delays are 0, 2, 10 and 30 seconds for the first retries and then stay at 30. The
            // result is never null, so even after 50 earlier retries the policy still asks for
            // another attempt after 30 seconds.
            var delays = new[] { 0, 1, 2, 3, 50 }
                .Select(n => new EndlessRetryPolicy().NextRetryDelay(new RetryContext { PreviousRetryCount = n }));

            Assert.Equal(new double?[] { 0, 2, 10, 30, 30 }, delays.Select(d => d?.TotalSeconds));
        }

        [Fact]
        public async Task HttpRetryMessageHandler_RetriesAThrownSend()
        {
            var inner = new FailOnceHandler();
            // The retry handler wraps the failing inner handler: the first send throws, and the
            // retry gets 200 OK, so the inner handler sees two calls and the address is never
            // contacted.
            using var invoker = new HttpMessageInvoker(new HttpRetryMessageHandler(inner));

            var response = await invoker.SendAsync(new HttpRequestMessage(HttpMethod.Get, "http://127.0.0.1/"), CancellationToken.None);

            Assert.Equal((HttpStatusCode.OK, 2), (response.StatusCode, inner.Calls));
        }
    }
}
