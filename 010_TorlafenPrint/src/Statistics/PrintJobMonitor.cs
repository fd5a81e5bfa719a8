/*
 * Follows a printer's queue and credits changes in the printer's counters and ink to whichever job
 * is judged to be printing. The constructor runs one pass at once, then another on every update of
 * the queue's cached state. Each pass is skipped during a power-up cycle. A pass first snapshots
 * the printer and records the difference from the previous snapshot on the active job. It then
 * syncs QueuedJobs with the cached queue and decides whether to move the active job. Active jobs
 * are stored newest first in a saved list that is trimmed to JobsToKeep.
 */
using Torlafen.Common.Collections;
using Torlafen.Common.Logging;
using Torlafen.Print.CustomPrintQueue;
using Torlafen.Print.Modules;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Torlafen.Print.Statistics
{
    /// <summary>
    /// Monitor The printer for PrintJob changes and record the delta for the jobs.
    /// We need a history record of delta based states for the printer such that we can
    /// calculate the difference between new job and old job.
    /// </summary>
    public class PrintJobMonitor
    {
        /// <summary>
        /// Create a print job monitor for a printer.
        /// Used in updates to print jobs
        /// </summary>
        /// <param name="printer">Printer to track</param>
        public PrintJobMonitor(ITorlafenPrinter printer) : this(printer, new NullTracer())
        {
        }

        /// <summary>
        /// How many jobs to keep in the saved queue.
        /// </summary>
        public int JobsToKeep { get; set; } = 5;

        /// <summary>
        /// Keep track of the idle count.
        /// </summary>
        private int IdleCount { get; set; } = 0;

        /// <summary>
        /// Holder for the LastPageCount property.
        /// </summary>
        private int? lastPageCount;

        /// <summary>
        /// Create a print job monitor for a printer.
        /// Used in updates to print jobs
        /// </summary>
        /// <param name="printer">Printer to track</param>
        /// <param name="trace">Trace to log to</param>
        public PrintJobMonitor(ITorlafenPrinter printer, ITrace trace)
        {
            // Only the printer is checked; the trace is used without null checks, so callers pass
            // a NullTracer rather than null, as the other constructor and FromPrinter do.
            this.Printer = printer ?? throw new System.ArgumentNullException(nameof(printer));
            this.Trace = trace;
            this.BackingQueuedJobs = new SynchronizedList<PrintJob>();
            this.BackingSavedJobs = new List<PrintJob>();

            // Runs one pass before subscribing, so PreviousData already holds a baseline snapshot
            // when the first event arrives, unless the printer is offline or powering up right
            // now.
            this.MonitorChanges();
            // From here every cached-state update calls Printer_StatusChanged, which repeats the
            // same pass.
            this.Printer.PrintQueue.CachedState.ValueUpdated += this.Printer_StatusChanged;
        }

        /// <summary>
        /// Gets or sets the current active job.
        /// </summary>
        public PrintJob ActiveJob { get; set; }

        /// <summary>
        /// Gets the printer information for the active job.
        /// </summary>
        public ITorlafenPrinter Printer { get; }

        /// <summary>
        /// Gets the queued jobs for the printer that this object is polling.
        /// </summary>
        public IEnumerable<PrintJob> QueuedJobs
        {
            // Exposes the synchronized list itself, so callers see it change as each pass syncs it
            // with the queue.
            get => this.BackingQueuedJobs;
        }

        /// <summary>
        /// Gets the jobs that have been recorded. These would be the jobs that were in the
        /// queue when the application started.
        /// </summary>
        public IEnumerable<PrintJob> SavedJobs
        {
            // Returns whichever list is current; LoadSavedJobs assigns a new list, so a reference
            // taken before that call no longer reflects the saved jobs.
            get => this.BackingSavedJobs;
        }

        /// <summary>
        /// Gets or sets the backing garage for the Queued jobs.
        /// </summary>
        private SynchronizedList<PrintJob> BackingQueuedJobs { get; set; }

        /// <summary>
        /// Gets or sets the backing garage.
        /// </summary>
        private IList<PrintJob> BackingSavedJobs { get; set; }

        /// <summary>
        /// Gets or sets the page count for the last active job.
        /// This is used to ensure no printer state changes are lost.
        /// I.E. A job completes page count of 2 -> 3, moving to next job.
        /// We read the last active job's page count before incrementing to the next job.
        /// </summary>
        private int? LastPageCount
        {
            get => this.lastPageCount;
            set => this.lastPageCount = value;
        }

        /// <summary>
        /// Gets or sets the previous data state packed up into a PrinterStateRecord.
        /// </summary>
        private PrinterStateRecord PreviousData { get; set; }

        /// <summary>
        /// Gets the trace for this object.
        /// </summary>
        private ITrace Trace { get; }

        /// <summary>
        /// Create an instance of a PrintJobMonitor based on the printer.
        /// </summary>
        /// <param name="printer">The printer to monitor.</param>
        /// <returns>The job collection based on the printer.</returns>
        public static PrintJobMonitor FromPrinter(ITorlafenPrinter printer)
        {
            // The constructors do not check this; only this factory refuses a printer whose queue
            // is not enabled.
            if (!printer.PrintQueue.IsEnabled)
            {
                throw new System.ArgumentException("Cannot monitor jobs from a printer with no print queue.", nameof(printer));
            }

            ITrace trace = new NullTracer();
            return new PrintJobMonitor(printer, trace);
        }

        /// <summary>
        /// Seed the event collection with restored jobs.
        /// </summary>
        /// <param name="jobs">The jobs that have been restored or saved from a previous session.</param>
        public void LoadSavedJobs(IEnumerable<PrintJob> jobs) => this.LoadSavedJobs(jobs.ToArray());

        /// <summary>
        /// Seed the event collection with restored jobs.
        /// </summary>
        /// <param name="jobs">The jobs that have been restored or saved from a previous session.</param>
        public void LoadSavedJobs(params PrintJob[] jobs)
        {
            // Keeps the jobs gathered so far so they can be merged with the loaded set instead of
            // being replaced by it.
            var oldJobs = new List<PrintJob>(this.SavedJobs);
            this.BackingSavedJobs = new List<PrintJob>(jobs);

            // Walks the old list from its end (oldest) to its front, and AddJob inserts at the
            // front, so old jobs end up ahead of the loaded ones in their original order: old [A,
            // B] with loaded [C] inserts B, then A, giving [A, B, C].
            for (int i = oldJobs.Count; i > 0; i--)
            {
                PrintJob job = oldJobs[i - 1];
                // IndexOf compares by PrintJob equality, so a loaded job equal to an old one is
                // found rather than added twice.
                int foundIndex = this.BackingSavedJobs.IndexOf(job);
                if (foundIndex < 0)
                {
                    this.AddJob(job);
                }
                else
                {
                    // The loaded instance stays in the list and is combined with the old job's
                    // instance, which carries the data recorded before the load.
                    this.BackingSavedJobs[foundIndex].Combine(job);
                }
            }
        }

        /// <summary>
        /// Add a new job to the end of the job container.
        /// Make sure we don't keep too many jobs.
        /// </summary>
        /// <param name="newJob">The new job to add.</param>
        private void AddJob(PrintJob newJob)
        {
            // Index 0 always holds the newest job, so trimming takes the oldest entry from the
            // end.
            this.BackingSavedJobs.Insert(0, newJob);
            // Only one entry is removed per call: with JobsToKeep 5 and 5 saved jobs, the insert
            // makes 6 and the last one is dropped, leaving 5.
            if (this.BackingSavedJobs.Count > this.JobsToKeep)
            {
                this.BackingSavedJobs.RemoveAt(this.BackingSavedJobs.Count - 1);
            }
        }

        /// <summary>
        /// Create a printer state record from the Queued Printer.
        /// </summary>
        /// <returns>A new PrinterStateRecord that is a snapshot of this printer.</returns>
        private PrinterStateRecord CreatePrinterRecord()
        {
            // An ink-aware record is built only when the cartridge is present or, for bottle
            // printers, every bottle is present; otherwise the plain record at the end is used.
            if (this.Printer is IHaveInkCartridge inkCartHolder)
            {
                if (inkCartHolder.CartridgeInfo.Cartridge != null)
                {
                    return new CmykPrinterRecord(inkCartHolder);
                }
            }

            if (this.Printer is IHaveInkBottleCartridge inkBottleHolder)
            {
                if (inkBottleHolder.CartridgeAndBottleInfo.IsEveryBottlePresent)
                {
                    return new CmykPrinterRecord(inkBottleHolder);
                }
            }

            return new PrinterStateRecord(this.Printer);
        }

        /// <summary>
        /// Monitor the Printer Queue to see if the job belonging to this collection is the one at the front of the queue.
        /// </summary>
        private void MonitorActiveJobChange()
        {
            // Refreshes QueuedJobs first so the decisions below use the current front of the
            // queue.
            this.MonitorPrintQueue();
            PrintJob firstInQueue = this.QueuedJobs.FirstOrDefault();

            if (firstInQueue != null && this.ActiveJob == null)
            {
                this.Trace.Info($"PrintJobMonitor: No Active Job, start tracking first job in queue={firstInQueue}");
                this.SetActiveJob(firstInQueue);
            }
            else if (firstInQueue != null && this.ActiveJob != firstInQueue)
            {
                // A different job has reached the front. The first time this is seen, the old
                // job's page count is noted and the switch is held back. The old job stays active
                // until its count rises above that mark, so pages it finishes after leaving the
                // queue are still credited to it. Example: the old job is at 2 pages when the new
                // job appears, giving a mark of 2; a later delta bringing it to 3 switches to the
                // new job.
                if (this.LastPageCount == null)
                {
                    this.Trace.Info(
                        $"PrintJobMonitor: Not Tracking current job end of Queue lifeCycle. Start at {this.Printer.DeviceInfo.TotalPrints}");
                    // ActiveJob cannot be null here, because the first branch handles a missing
                    // active job.
                    this.LastPageCount = this.ActiveJob.PageCount;
                }
                else if (this.ActiveJob.PageCount > this.LastPageCount.Value)
                {
                    this.Trace.Info($"PrintJobMonitor: Previous Job in end of Queue lifecycle has increased from {this.LastPageCount.Value} to {this.ActiveJob.PageCount}, queueing next job.");
                    this.SetActiveJob(firstInQueue);
                }
            }
            else if (this.ActiveJob != null && firstInQueue == null &&
                this.Printer.ReadInterface.CurrentState == SystemStatus.Idle)
            {
                // Resets on the third idle, empty-queue pass since the counter was last cleared;
                // only SetActiveJob clears IdleCount, so the three passes need not be consecutive.
                if (++this.IdleCount < 3) return;
                this.Trace.Info(
                    "PrintJobMonitor: No jobs in queue to track and printer is idle. Resetting Active Job.");
                this.SetActiveJob(null);
            }
        }

        /// <summary>
        /// Update Cached Printer states with Queue information and  state information to keep the collection of jobs up to date.
        /// </summary>
        private void MonitorChanges()
        {
            // During a power-up cycle neither the snapshot nor the queue is read, so all state
            // carried between passes is left untouched.
            if (this.Printer.ReadInterface.CurrentState == SystemStatus.PowerUpCycle)
            {
                this.Trace.Info("PrintJobMonitor: Printer in power up cycle, ignore state.");
                return;
            }

            // The delta comes before the queue check, so each delta is credited to the job that
            // was active before this pass could switch jobs; the page-count hand-over relies on
            // this.
            this.MonitorCurrentJobData();
            this.MonitorActiveJobChange();
        }

        /// <summary>
        /// Update Cached Printer states from Printer.
        /// Keep tab on the state information such that we can compare and contrast current data with previous data in delta.
        /// </summary>
        private void MonitorCurrentJobData()
        {
            // While the printer is offline or powering up, no snapshot is taken and PreviousData
            // is kept, so the next delta spans the whole gap back to the last good snapshot.
            if (this.Printer.ReadInterface.CurrentState == SystemStatus.Offline)
            {
                // Do nothing.
                return;
            }

            if (this.Printer.ReadInterface.CurrentState == SystemStatus.PowerUpCycle)
            {
                // Do nothing.
                return;
            }

            PrinterStateRecord currentState = this.CreatePrinterRecord();
            this.Trace.Verbose(
                $"PrintJobMonitor: Monitor current data. [TimeStamp: {currentState.TimeStamp}] [Prints={currentState.Prints}]");
            // A delta needs both a baseline and an active job; the snapshot still becomes the
            // baseline below, so changes made while no job is active are credited to no job.
            if (this.PreviousData != null && this.ActiveJob != null)
            {
                // Delta for the last job
                PrintJobDelta delta = currentState.GetDelta(this.PreviousData);
                this.Trace.Verbose($"Found delta for active job. [Delta: {delta}]");
                this.ActiveJob.RecordUpdate(delta);
            }

            this.PreviousData = currentState;
        }

        /// <summary>
        /// Monitor the PrintQueue and update the queued jobs.
        /// </summary>
        private void MonitorPrintQueue()
        {
            PrintQueueState queueState = this.Printer.PrintQueue.GetCachedState();
            this.Trace.Verbose("PrintJobMonitor: monitor Queue changes.");
            // Queue entries become CmykPrintJob for printers with a print head, otherwise
            // PrintJob; the reverse mapping rebuilds a SynchPrintJob from name and identifier
            // only, which are the two fields SynchPrintJob equality compares.
            this.BackingQueuedJobs.CopyChanges(queueState.QueuedJobs, job => this.Printer switch
            {
                IHavePrintHead _ => new CmykPrintJob(job),
                _ => new PrintJob(job)
            }, job => new SynchPrintJob(job.JobName, job.JobIdentifier));
        }

        /// <summary>
        /// Event that gets fired when a Printer_Status changes
        /// </summary>
        /// <param name="sender">The printer that issued the event.</param>
        /// <param name="e">The EventArgs that are attached to the event.</param>
        private void Printer_StatusChanged(object sender, PrintQueueState e)
        {
            // Every exception is logged and swallowed, so a failing pass never reaches the code
            // raising the event, and the next update simply tries again.
            try
            {
                this.Trace.Verbose("PrintJobMonitor: Status Changed, monitoring print status.");
                this.MonitorChanges();
                this.Trace.Verbose("PrintJobMonitor: print status monitor complete.");
            }
            catch (Exception ex)
            {
                this.Trace.Warning(ExceptionMessage.Handled(ex, "Exception encountered while monitoring PrintQueue/Job changes"));
            }
        }

        /// <summary>
        /// Set a new active job in this job collection.
        /// </summary>
        /// <param name="job">The next active job.</param>
        private void SetActiveJob(PrintJob job)
        {
            // Null clears the active job and both counters, so the next pass takes the job at the
            // front of the queue afresh.
            if (job == null)
            {
                // Reset.
                this.ActiveJob = null;
                this.LastPageCount = null;
                this.IdleCount = 0;
            }
            else
            {
                // A job already saved is reused as that saved instance, so updates go to the
                // object that may hold data loaded from a previous session; in this case
                // LastPageCount and IdleCount are reset as for a new job.
                int index = this.BackingSavedJobs.IndexOf(job);
                if (index < 0)
                {
                    // A new job becomes active and goes to the front of the saved list, which can
                    // push the oldest saved job out.
                    this.ActiveJob = job;
                    this.AddJob(job);

                    // Reset to null.
                    this.LastPageCount = null;
                    this.IdleCount = 0;
                }
                else
                {
                    this.ActiveJob = this.BackingSavedJobs.ElementAt(index);
                    this.LastPageCount = null;
                    this.IdleCount = 0;
                }
            }
        }
    }
}
