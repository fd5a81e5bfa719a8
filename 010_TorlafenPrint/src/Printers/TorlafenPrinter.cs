/*
 * Wraps a printer reached through a device connection and an optional print queue, keeping an
 * online flag and a cached snapshot of the queue state. Callers refresh through UpdateStatus or
 * UpdateStatusAsync, and overlapping callers share one in-flight task. That task asks the managed
 * interface for its status, re-reads the queue state, sets the online flag and raises
 * StatusChanged. UpdatePrintQueue disposes the old queue wrapper, builds a new one and raises
 * PrintQueueUpdated. Subclasses supply the managed interface and the current system state.
 */
using System;
using System.Diagnostics;
using System.Threading.Tasks;
using Torlafen.Common.Logging;
using Torlafen.Print.Connection;
using Torlafen.Print.CustomPrintQueue;
using Torlafen.Print.Modules;

namespace Torlafen.Print.Printers
{
    /// <summary>
    /// Represents a Torlafen printer with a printer driver.
    /// </summary>
    public abstract class TorlafenPrinter : IDisposable
    {
        /// <summary>
        /// Starts with an empty state, so PrintQueueState returns a value even before the first
        /// refresh.
        /// </summary>
        private CacheObject<PrintQueueState> PrintQueueCache { get; set; } = new CacheObject<PrintQueueState>(PrintQueueState.Empty());
        private bool _isOnline;

        public virtual IPrinterProperties MiscProperties { get; } = new EmptyProperties();

        protected internal TorlafenPrinter(IConnectToDevice connection, PrintQueueInstance printQueue, TraceSource traceSource)
        {
            Connection = connection;
            Trace = new PrinterTracer(this);
            Trace.AssociateSource(traceSource);
            // A null queue leaves PrintQueue null, which DeviceName, ToString, UpdatePrintQueue
            // and RefreshPrintQueue all allow for.
            if(printQueue != null) { PrintQueue = new PrintQueueFunctions(printQueue, Trace); }
            Print = new PrintModule(new DevModeFactory());
        }

        /// <summary>
        /// Gets the managed interface of this printer.
        /// </summary>
        public IManagedInterface DeviceInterface => GenericManaged;
        public abstract IManagedInterfaceWithPrintQueue GenericManaged { get; }

        /// <summary>
        /// Occurs when the status of the printer changes.
        /// </summary>
        public event EventHandler StatusChanged;

        /// <summary>
        /// Occurs when the print queue of this printer is updated.
        /// </summary>
        public event EventHandler<PrintQueueInstance> PrintQueueUpdated;

        /// <summary>
        /// Occurs when the ability to connect to a printer changes.
        /// </summary>
        public event EventHandler<bool> OnlineStatusChanged;

        /// <summary>
        /// Will prevent and skip any status updating while blocked.
        /// </summary>
        public bool BlockUpdateStatus { get; set; }

        public abstract SystemStatus CurrentState { get; }

        /// <summary>
        /// Gets whether the object is capable of connecting to the printer.
        /// </summary>
        public bool IsOnline
        {
            get => _isOnline;
            private set
            {
                // Assigning the same value does nothing, so OnlineStatusChanged fires only on a
                // real change. Because the flag starts false, a failing first refresh raises
                // nothing and a successful one raises true.
                if(_isOnline == value) { return; }
                _isOnline = value;
                Trace.Info($"Connection status changed. [IsOnline: {_isOnline}] [Connection: {this}]");
                OnlineStatusChanged?.Invoke(this, _isOnline);
            }
        }

        public virtual string CodeName => GetType().Name;

        public IConnectToDevice Connection { get; }

        /// <summary>
        /// Gets the name of this printer.
        /// </summary>
        public string DeviceName => PrintQueue?.Instance?.QueueName ?? $"No Print Queue: {Connection}";

        /// <summary>
        /// Gets this printer's trace object.
        /// </summary>
        public ITrace Trace { get; }

        /// <summary>
        /// Gets this printer's print queue functions object.
        /// </summary>
        public IPrintQueueFunctionality PrintQueue { get; private set; }

        private SystemStatus PreviousState { get; set; }
        public PrintQueueState PrintQueueState => PrintQueueCache.Value;
        /// <summary>
        /// Holds the refresh currently running, so overlapping callers can await it instead of
        /// starting their own.
        /// </summary>
        private Task<bool> StatusTask { get; set; }
        private readonly object _statusLock = new object();
        public void Dispose()
        {
            // Only StatusChanged subscribers are dropped here; handlers on the other two events
            // stay attached.
            StatusChanged = null;
            (PrintQueue as PrintQueueFunctions)?.Dispose();
        }
        public override string ToString() => (PrintQueue == null) ? Connection.ToString() : PrintQueue.Instance.QueueName;

        /// <summary>
        /// Sets the print queue object associated with this printer.
        /// </summary>
        /// <param name="printQueue">The print queue to set.</param>
        public void UpdatePrintQueue(PrintQueueInstance printQueue)
        {
            // Passing the instance already held returns without disposing or raising anything.
            // Passing null while no queue is set also returns here, because PrintQueue?.Instance
            // is null.
            if(PrintQueue?.Instance == printQueue) { return; }
            (PrintQueue as PrintQueueFunctions)?.Dispose();
            // Subscribers receive the new instance, which may be null when the queue was removed.
            PrintQueue = (printQueue != null) ? new PrintQueueFunctions(printQueue, Trace) : null;
            PrintQueueUpdated?.Invoke(this, printQueue);
        }
        private void RefreshPrintQueue()
        {
            if(PrintQueue == null) { return; }
            Trace.Verbose("Updating queue controller values.");
            // Swaps in a new cache object with the fresh state and then copies that state to the
            // managed interface, so both hold the same snapshot.
            PrintQueueCache = new CacheObject<PrintQueueState>(PrintQueue?.QueueController.GetState() ?? PrintQueueState.Empty());
            GenericManaged.LatestPrintQueueState = PrintQueueCache.Value;
        }

        public IPrintModule Print { get; }

        public bool UpdateStatus()
        {
            Task<bool> result = UpdateStatusAsync();
            // Blocks the calling thread until the shared refresh completes. If BlockUpdateStatus
            // is set, the call returns false at once.
            result.Wait();
            return result.Result;
        }
        public async Task<bool> UpdateStatusAsync()
        {
            // A blocked call returns false without changing IsOnline or raising any event.
            if(BlockUpdateStatus) { return false; }
            Task<bool> task = null;
            try
            {
                Trace.Verbose($"-- {CodeName}.{nameof(UpdateStatusAsync)}() --");
                // A second call made while a task is running reuses that task. The finally clears
                // the field once an awaiter of that same task finishes, so the next call starts a
                // fresh refresh. An exception from the task reaches every awaiter.
                lock(_statusLock)
                {
                    if(StatusTask == null)
                    {
                        Trace.Verbose($"Status not updating already, start new task.");
                        StatusTask = InnerUpdateStatusAsync();
                    }
                    else { Trace.Verbose($"Status update in progress..."); }
                    task = StatusTask;
                }

                bool success = await task.ConfigureAwait(false);
                Trace.Verbose($"Finished waiting on status task - success={success}");
                return success;
            }
            finally
            {
                lock(_statusLock)
                {
                    if(task != null && StatusTask == task) { StatusTask = null; }
                }
            }
        }
        private async Task<bool> InnerUpdateStatusAsync()
        {
            // Update status of object
            bool result = await GenericManaged.UpdateStatusAsync().ConfigureAwait(false);

            // Update status of print queue
            RefreshPrintQueue();

            // Update online status
            IsOnline = result;

            // Invoke status changed
            if((PreviousState != CurrentState) || result)
            {
                // StatusChanged is raised on every successful refresh. On a failed refresh it is
                // raised only when CurrentState differs from the state recorded last time.
                Trace.Verbose("Invoking status changed event.");
                OnStatusChanged();
            }

            // The state is recorded after the event so that the next refresh compares against it.
            PreviousState = CurrentState;

            Trace.Verbose($"CurrentState={CurrentState}. {nameof(UpdateStatus)} returning {result}");

            return result;
        }
        private void OnStatusChanged()
        {
            // Exceptions thrown by handlers are caught and logged as warnings, so a faulty
            // subscriber cannot fail the refresh or its result.
            try { StatusChanged?.Invoke(this, new EventArgs()); }
            catch(Exception exc)
            {
                Trace.Warning(ExceptionMessage.Handled(exc, $"Caught an exception in a status event handler. Fix this now. [Connection: {Connection}] [PrintQueue: {PrintQueue}]"));
            }
        }
    }
}
