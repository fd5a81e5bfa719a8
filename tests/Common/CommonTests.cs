/*
 * Tests four helpers from Torlafen.Common through their observable results: ValueActionAggregator
 * (coalescing quick changes into a single delayed action, keeping a value set during a running
 * action, and waiting while execution is blocked), TaskReentranceManager (callers during a run
 * share that run), SelectionManager (how the selection falls back when the elements change) and
 * RecordCollection equality. The aggregator tests share a pattern: a short Interval, values set
 * from the test, then waiting on a TaskCompletionSource or polling until the action has recorded
 * what it was given.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Torlafen.Common;
using Torlafen.Common.Async;
using Torlafen.Common.Collections;
using Torlafen.Common.Logging;
using Xunit;

namespace Torlafen.Tests.Common
{
    public class CommonTests
    {
        [Fact]
        public async Task ValueActionAggregatorRunsOnceWithTheLastValueAfterTheChangesStop()
        {
            var sent = new List<int>();
            var aggregator = ValueActionAggregator<int>.Sync(v => { lock (sent) sent.Add(v); return true; });
            aggregator.Interval = TimeSpan.FromMilliseconds(100);
            var elapsed = new TaskCompletionSource<bool>();
            aggregator.ActionElapsed += (s, e) => elapsed.TrySetResult(true);

            aggregator.LastValue = 1;
            aggregator.LastValue = 2;
            aggregator.LastValue = 3;
            // All three sets land inside the 100 ms interval, so nothing has run yet and the
            // aggregator still reports Editing.
            Assert.Equal(AggregatorState.Editing, aggregator.State);

            // Racing against a 5 s delay makes a silent aggregator fail this assertion instead of
            // hanging the test run.
            Assert.Same(elapsed.Task, await Task.WhenAny(elapsed.Task, Task.Delay(5000)));
            // Only the last of the three values reaches the action, and only once.
            Assert.Equal(new List<int> { 3 }, sent);
            Assert.Equal(AggregatorState.AllChangesSaved, aggregator.State);
        }

        [Fact]
        public async Task ValueActionAggregatorSavesAValueSetWhileTheActionRuns()
        {
            var sent = new List<int>();
            // RunContinuationsAsynchronously keeps SetResult below from running the aggregator's
            // continuation inline on the test's thread.
            var gate = new TaskCompletionSource<bool>(TaskCreationOptions.RunContinuationsAsynchronously);
            // The action stays pending on gate, so the run for value 1 is still in progress when
            // value 2 is set.
            var aggregator = ValueActionAggregator<int>.Async(async v => { lock (sent) sent.Add(v); return await gate.Task; });
            aggregator.Interval = TimeSpan.FromMilliseconds(50);

            aggregator.LastValue = 1;
            Assert.True(await Poll.Until(() => { lock (sent) return sent.Count == 1; }));
            aggregator.LastValue = 2;
            gate.SetResult(true);

            // A second send, with 2, shows that a value set during a run is saved after that run
            // finishes.
            Assert.True(await Poll.Until(() => { lock (sent) return sent.Count == 2; }));
            Assert.Equal(new List<int> { 1, 2 }, sent);
        }

        [Fact]
        public async Task ValueActionAggregatorRetriesWhileItCannotExecute()
        {
            var canExecute = false;
            var sent = 0;
            // The second delegate is the can-execute check; while it returns false, value 7 is
            // held back.
            var aggregator = ValueActionAggregator<int>.Sync(v => { sent = v; return true; }, () => canExecute);
            aggregator.Interval = TimeSpan.FromMilliseconds(50);
            aggregator.LastValue = 7;

            // 300 ms spans several 50 ms intervals, so the aggregator has had time to try and must
            // be waiting for execution.
            await Task.Delay(300);
            Assert.Equal(AggregatorState.WaitUntilExecuteAvailable, aggregator.State);
            canExecute = true;
            await Poll.Until(() => sent != 0);
            Assert.Equal(7, sent);
        }

        [Fact]
        public async Task TaskReentranceManagerSharesTheRunningTask()
        {
            var runs = 0;
            var gate = new TaskCompletionSource<bool>();
            // Every run increments runs and waits on gate, so a second ScheduleTask call arrives
            // while the first run is still pending.
            var manager = new TaskReentranceManager<bool>(async () => { Interlocked.Increment(ref runs); return await gate.Task; }, new NullTracer(), "test");

            var first = manager.ScheduleTask();
            var second = manager.ScheduleTask();
            gate.SetResult(true);

            Assert.True(await first);
            Assert.True(await second);
            // Both callers got a result from a single run.
            Assert.Equal(1, runs);
            // Once that run has completed, a new call starts a fresh run.
            await manager.ScheduleTask();
            Assert.Equal(2, runs);
        }

        [Fact]
        public void SelectionManagerFallsBackToTheDefaultWhenTheSelectedElementLeaves()
        {
            var manager = new SelectionManager<string>();
            manager.SetSelection(new[] { "a", "b" });
            manager.SelectElement("b");
            // "b" is not in the new set, so the selection falls back to its first element, "c".
            manager.SetSelection(new[] { "c", "d" });
            Assert.Equal("c", manager.SelectedElement);
            // With no elements at all, nothing is selected.
            manager.SetSelection(null);
            Assert.Null(manager.SelectedElement);
        }

        [Fact]
        public void RecordCollectionsCompareByTheirItems()
        {
            Assert.Equal(RecordCollection.Create(new[] { 1, 2 }), RecordCollection.Create(new[] { 1, 2 }));
            // Same items in a different order are not equal, so comparison depends on order.
            Assert.NotEqual(RecordCollection.Create(new[] { 1, 2 }), RecordCollection.Create(new[] { 2, 1 }));
        }
    }
}
