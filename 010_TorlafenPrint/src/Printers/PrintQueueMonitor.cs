/*
 * Holds the current print queue instance and its PrintQueueFunctions behavior, and copies the
 * queue controller's state into a cache on Refresh. With no instance the monitor is disabled and
 * Refresh does nothing.
 */
namespace Torlafen.Print.Printers {
    using Torlafen.Common.Logging;
    using Torlafen.Print.Cache;
    using Torlafen.Print.CustomPrintQueue;
    using System;

    public class PrintQueueMonitor : IDisposable {
        public event EventHandler<PrintQueueInstance> PrintQueueUpdated;

        public PrintQueueMonitor(ICache<PrintQueueState> cachedState, ITrace trace) {
            CachedState = cachedState;
            Trace = trace;
        }

        public ICache<PrintQueueState> CachedState { get; }
        public PrintQueueInstance Instance { get; private set; }
        public bool IsEnabled => Behavior != null;
        public ITrace Trace { get; }
        public IPrintQueueFunctionality Behavior { get; private set; }

        public void Dispose() {
            if (Behavior is IDisposable disposable) {
                disposable.Dispose();
            }
        }

        public PrintQueueState GetCachedState()
            => CachedState.Value;

        /// <summary>
        /// Falls back to a fixed label while disabled.
        /// </summary>
        public string GetQueueName() => Behavior != null ? Behavior.Instance.QueueName : "No Print Queue";

        public void Refresh() {
            if (Behavior == null) return;

            Trace.Verbose("Updating queue controller values.");
            var result = Behavior?.QueueController.GetState() ?? PrintQueueState.Empty();
            CachedState.Update(result);
        }

        public void UpdateInstance(PrintQueueInstance printQueue) {
            // Setting the same instance again does nothing. Otherwise the old behavior is disposed
            // before it is replaced, and a null instance leaves the monitor disabled. Listeners
            // are told of every change, including a change to null.
            if (Instance == printQueue) return;

            if (Behavior is IDisposable disposable) {
                disposable.Dispose();
            }

            Instance = printQueue;
            Behavior = Instance != null ? new PrintQueueFunctions(Instance, Trace) : null;

            PrintQueueUpdated?.Invoke(this, Instance);
        }
    }
}
