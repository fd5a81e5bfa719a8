/*
 * Wraps a System.Printing print queue so that every call on it runs on one dedicated background
 * thread. Each request goes through WaitForAction, which takes a lock, starts the thread if needed
 * and stores a QueueThreadAction. It then signals WaitForCommand and blocks until the thread sets
 * WaitForActionFinish or dies. The loop opens the LocalPrintServer and PrintQueue on demand and
 * closes them after 4 idle seconds, or at the first command after 2 minutes of life. Results go to
 * PreviousState and the action's ActionState. Spooler online status is static and shared by all
 * instances.
 */
using Torlafen.Common.Logging;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Printing;
using System.Runtime.CompilerServices;
using System.Threading;

namespace Torlafen.Print.CustomPrintQueue;

/// <summary>
/// A class representing a .NET PrintQueue that can be Synchronized.
/// </summary>
internal class SynchPrintQueue : IQueueController, IDisposable
{
    /// <summary>
    /// Holds the spooler online status for logging events.
    /// </summary>
    private static object SpoolerErrorLock { get; } = new();

    /// <summary>
    /// Holder for the thread.
    /// </summary>
    private readonly object _threadLock = new();

    /// <summary>
    /// Holding thread for the internal print queue.
    /// </summary>
    private Thread _holdingThread = null;

    /// <summary>
    /// Flag to indicate if the object has been disposed.
    /// </summary>
    private bool _isDisposed = false;

    /// <summary>
    /// Written by callers under _threadLock and read by the queue thread after WaitForCommand wakes
    /// it; it starts as Update, so it is never null.
    /// </summary>
    private QueueThreadAction ActionToTake { get; set; } = QueueThreadAction.Update();

    /// <summary>
    /// Opened, used and closed on the queue thread; null whenever the connection is closed.
    /// </summary>
    private PrintQueue InternalQueue { get; set; } = null;

    /// <summary>
    /// Manual reset: the thread sets it after every action and the waiting caller resets it, so a
    /// signal stays visible even if a timed wait expired just before it.
    /// </summary>
    private EventWaitHandle WaitForActionFinish { get; } = new(false, EventResetMode.ManualReset);

    /// <summary>
    /// Auto reset: each Set wakes the loop once, for one action.
    /// </summary>
    private EventWaitHandle WaitForCommand { get; } = new(false, EventResetMode.AutoReset);

    /// <summary>
    /// Allow an instance of SynchPrintQueue to be created.
    /// </summary>
    /// <param name="printerName">The print queue to represent.</param>
    /// <param name="trace">The trace object.</param>
    public SynchPrintQueue(string printerName, ITrace trace)
    {
        this.PrinterName = printerName;
        this.Trace = trace;
    }

    /// <summary>
    /// Gets the name of the print queue to open.
    /// </summary>
    private string PrinterName { get; }

    /// <summary>
    /// The output for tracing.
    /// </summary>
    private ITrace Trace { get; }

    /// <summary>
    /// Gets a flag to indicate if the queue is currently purging.
    /// </summary>
    public bool IsPurging { get; private set; }

    /// <summary>
    /// Gets a value indicating if this user has administrative access to the queue.
    /// </summary>
    public bool? UserHasAdministrativeAccessToLocalServer { get; private set; }

    // Use static because don't really care which queue was offline. We don't want noise in the log.
    /// <summary>
    /// Gets or sets the spooler online status.
    /// </summary>
    private static bool SpoolerOnline { get; set; }
    
    /// <summary>
    /// Gets or sets the last update we grabbed from the queue.
    /// </summary>
    private PrintQueueState PreviousState { get; set; }

    /// <summary>
    /// Gets or sets the last time the print queue was created.
    /// </summary>
    private DateTime PrintQueueCreated { get; set; }

    /// <summary>
    /// Gets or sets the placeholder for the print server.
    /// </summary>
    private LocalPrintServer Server { get; set; }

    /// <summary>
    /// Cancel all the jobs in the print queue.
    /// </summary>
    /// <returns>True if all the jobs were cancelled. False otherwise.</returns>
    public PrintQueueErrors CancelAllJobs()
    {
        // Both null (not determined yet) and false are refused, so no purge is attempted before an
        // administrative open has succeeded.
        if (!this.UserHasAdministrativeAccessToLocalServer.HasValue || !this.UserHasAdministrativeAccessToLocalServer.Value)
        {
            this.Trace.Warning("Attempt to cancel all jobs in print queue without administrative privileges.");
            return PrintQueueErrors.Privileges;
        }

        // Success means only that the purge call returned on the queue thread; IsPurging then
        // stays true until an update finds the queue empty.
        QueueThreadActionState actionCompleteStatus = this.WaitForAction(QueueThreadAction.Purge());
        if (actionCompleteStatus == QueueThreadActionState.Success)
        {
            return PrintQueueErrors.None;
        }

        return PrintQueueErrors.GenericFailure;
    }

    /// <summary>
    /// Dispose and disconnect from print queue.
    /// </summary>
    public void Dispose()
    {
        // Set first, so any later request fails with ObjectDisposedException in WaitForAction;
        // errors during teardown are swallowed, so Dispose never throws.
        this._isDisposed = true;
        try
        {
            if (this._holdingThread != null)
            {
                this.WaitForCommand.Set();
                this._holdingThread.Join();
            }

            this.WaitForActionFinish?.Dispose();
            this.WaitForCommand?.Dispose();
            this.InternalQueue?.Dispose();
            this.Server?.Dispose();
        }
        catch
        {
            // Do nothing.
        }
    }

    /// <summary>
    /// Return the status of the queue.
    /// </summary>
    /// <returns>The status of the queue after this call.</returns>
    public PrintQueueState GetState()
    {
        // Runs an update on the queue thread and returns the snapshot it stored; the result is
        // null when the update failed or the thread died.
        bool movedToNewThread = WaitForAction(QueueThreadAction.Update()) == QueueThreadActionState.Success;
        if (!movedToNewThread) return null;
        return PreviousState;
    }

    /// <summary>
    /// Log a fail to spool queue to inject-able trace.
    /// </summary>
    /// <param name="trace">The trace to edit.</param>
    /// <param name="e">The exception being reported.</param>
    /// <param name="message">A message about the spool error.</param>
    private static void LogSpoolerError(ITrace trace, Exception e, string message)
    {
        // The static lock guards the shared flag across instances. Only the first failure after
        // the spooler was seen online is logged as an error with its exception; later failures go
        // to verbose until LogSpoolerOnline runs. The flag starts false, so failures before any
        // successful connection are logged only as verbose.
        lock (SpoolerErrorLock)
        {
            if (SpoolerOnline)
            {
                SpoolerOnline = false;
                trace.Error(ExceptionMessage.Handled(e, message));
            }
            else
            {
                trace.Verbose(message);
            }
        }
    }

    /// <summary>
    /// Report the spooler service online.
    /// </summary>
    /// <param name="trace">The trace object.</param>
    private static void LogSpoolerOnline(ITrace trace)
    {
        lock (SpoolerErrorLock)
        {
            // Logs only on the change from offline to online.
            if (!SpoolerOnline)
            {
                trace.Info("Spooler service is online.");
                SpoolerOnline = true;
            }
        }
    }

    /// <summary>
    /// Cancel the given job.
    /// </summary>
    /// <param name="job">The job to gracefully cancel.</param>
    private void CancelJob(SynchPrintJob job)
    {
        // Reached through the Cancel delegate of jobs built by ThreadUpdate; it blocks until the
        // queue thread has run the removal, so it must be called from another thread.
        WaitForAction(QueueThreadAction.Remove(job));
    }

    /// <summary>
    /// Close the internal print queue.
    /// </summary>
    private void ClosePrintQueue()
    {
        // Returns at once when already closed, so repeated calls do nothing; the server is
        // released together with the queue.
        if (this.InternalQueue == null) return;
        this.Trace.Verbose("Disposing of PrintQueue.");
        this.InternalQueue.Dispose();
        this.InternalQueue = null;
        this.Server?.Dispose();
        this.Server = null;
    }

    /// <summary>
    /// Has to be on the thread that is interacting with print queue.
    /// </summary>
    /// <returns>True if successful, False otherwise.</returns>
    private bool CreateInternalQueue()
    {
        this.Trace.Verbose("Create new internal queue");
        // The server is created first, then the queue; either failing returns false, and the loop
        // marks the action as failed.
        this.Server = this.GetInternalServer();
        if (this.Server == null) return false;
        this.InternalQueue = this.GetInternalQueue(this.Server);
        if (this.InternalQueue == null)
        {
            this.Server.Dispose();
            this.Server = null;
            return false;
        }
        // Starts the connection's age for the 2-minute limit in MainLoop.
        this.PrintQueueCreated = DateTime.Now;
        return true;
    }

    /// <summary>
    /// Get an internal print queue instance.
    /// </summary>
    /// <returns>The print Queue.</returns>
    private PrintQueue GetInternalQueue(LocalPrintServer server)
    {
        PrintQueue printQueue;
        // Administrative access is tried while it is unknown or was granted before; once an
        // attempt fails, the flag stays false and only user access is tried from then on.
        if (this.UserHasAdministrativeAccessToLocalServer == null || this.UserHasAdministrativeAccessToLocalServer.Value)
        {
            try
            {
                this.Trace.Verbose($"Creating new PrintQueue. [Access: {PrintSystemDesiredAccess.AdministratePrinter}] [Name: {this.PrinterName}]");
                printQueue = new PrintQueue(server, this.PrinterName, PrintSystemDesiredAccess.AdministratePrinter);
                // Recording true here is what later allows CancelAllJobs to purge.
                this.UserHasAdministrativeAccessToLocalServer = true;
                return printQueue;
            }
            catch
            {
                this.Trace.Error("Failed to create administrative queue for " + this.PrinterName);
                this.UserHasAdministrativeAccessToLocalServer = false;
            }
        }

        try
        {
            this.Trace.Verbose($"Creating new PrintQueue. [Access: {PrintSystemDesiredAccess.UsePrinter}] [Name: {this.PrinterName}]");
            // Fallback with plain user access; if it fails too, null is returned and
            // CreateInternalQueue reports failure.
            printQueue = new PrintQueue(server, this.PrinterName, PrintSystemDesiredAccess.UsePrinter);
        }
        catch (Exception e)
        {
            this.Trace.Error(ExceptionMessage.Handled(e, "Printer Server could not be created. [Name: " + this.PrinterName + "]"));
            printQueue = null;
        }

        return printQueue;
    }

    /// <summary>
    /// Get an instance of a local print server.
    /// </summary>
    /// <returns>A print server with full access rights if possible.</returns>
    private LocalPrintServer GetInternalServer()
    {
        try
        {
            // A PrintServerException counts as the spooler being offline and goes through the
            // shared spooler log; any other error is logged in full every time.
            var server = new LocalPrintServer();
            LogSpoolerOnline(this.Trace);

            return server;
        }
        catch (PrintServerException ex)
        {
            LogSpoolerError(this.Trace, ex, "Spooler service went offline. Cannot create Print Queue objects. [Name: " + this.PrinterName + "]");
            return null;
        }
        catch (Exception ex)
        {
            this.Trace.Error(
                ExceptionMessage.Handled(ex, $"Could not create local print server. [Name: {this.PrinterName}]"));
            return null;
        }
    }

    /// <summary>
    /// The main thread for the print queue.
    /// </summary>
    private void MainLoop()
    {        
        while (true)
        {
            // The inner loop wakes every 4 seconds without a command; the first timeout closes the
            // open queue and later ones find it already null, so an idle thread stays alive but
            // holds no spooler handles.
            int queueClockSeconds = 4;

            // If nothing after 4 seconds, close internal print queue.
            while (!this.WaitForCommand.WaitOne(TimeSpan.FromSeconds(queueClockSeconds)))
            {
                if (this.InternalQueue != null)
                {
                    this.Trace.Verbose($"SynchPrintQueue has not received a command in {queueClockSeconds} seconds. Closing print queue. [Name: {this.PrinterName}]");
                    this.ClosePrintQueue();
                }
            }

            if (this._isDisposed)
            {
                this.ClosePrintQueue();
                break;
            }

            // With no queue open, the null test skips the age check. Example: a queue opened 3
            // minutes ago and kept busy by a command every second is closed here and reopened just
            // below.
            TimeSpan timeQueueCreated = DateTime.Now - this.PrintQueueCreated;
            int queueTimeoutMinutes = 2;
            if (timeQueueCreated > TimeSpan.FromMinutes(queueTimeoutMinutes) && this.InternalQueue != null)
            {
                this.Trace.Verbose($"Internal PrintQueue was alive for more than {queueTimeoutMinutes} minutes. Closing. [Name: {this.PrinterName}]");
                this.ClosePrintQueue();
            }

            try
            {
                // A failed open marks the action failed without running it, and the loop goes back
                // to waiting.
                if (this.InternalQueue == null && !this.CreateInternalQueue())
                {
                    this.ActionToTake.ActionState = QueueThreadActionState.Fail;
                }
                else
                {
                    switch (this.ActionToTake.Title)
                    {
                        case ActionTitle.Update:
                            this.ThreadUpdate();
                            break;
                        case ActionTitle.Purge:
                            // IsPurging is set even if the spooler empties the queue at once;
                            // ThreadUpdate clears it when a refresh shows no jobs.
                            this.InternalQueue?.Purge();
                            this.IsPurging = true;
                            break;
                        case ActionTitle.Remove:
                            this.ThreadCancelJob(this.ActionToTake.Arg as SynchPrintJob);
                            break;
                    }

                    this.ActionToTake.ActionState = QueueThreadActionState.Success;
                }
            }
            catch
            {
                // Any exception drops the connection, fails the action and ends the thread; the
                // finally block still wakes the caller, and the next WaitForAction starts a new
                // thread.
                this.ClosePrintQueue();
                this.ActionToTake.ActionState = QueueThreadActionState.Fail;
                break;
            }
            finally
            {
                // Runs on every path, including the break above, so the waiting caller is always
                // released.
                this.WaitForActionFinish.Set();
            }
        }
    }

    /// <summary>
    /// Initialize the synchronous queue if it's stopped.
    /// This is safe as it's called inside of a lock.
    /// </summary>
    private void StartThreadIfStopped()
    {
        // Replaces a thread that has ended, such as after an exception in MainLoop; callers hold
        // _threadLock, so two threads are never started at once, and a background thread does not
        // keep the process alive.
        if (this._holdingThread == null || !this._holdingThread.IsAlive)
        {
            this._holdingThread = new Thread(this.MainLoop)
            {
                Name = "SynchPrintQueue:" + this.PrinterName,
                IsBackground = true
            };
            this._holdingThread.Start();
        }
    }

    /// <summary>
    /// Run this cancel job on the thread in synchronous fashion.
    /// </summary>
    private void ThreadCancelJob(SynchPrintJob job)
    {
        try
        {
            // This exception reaches MainLoop's catch, which closes the queue, fails the action
            // and ends the thread.
            if (this.InternalQueue == null) throw new NotImplementedException("Internal Queue was null? Throwing for consistency");
            // Refresh reloads the spooler's current data before the job list is read.
            this.InternalQueue.Refresh();
            using PrintJobInfoCollection jobs = this.InternalQueue.GetPrintJobInfoCollection();
            // Matches on the same name and identifier that SynchPrintJob equality uses; when
            // nothing matches, no job is cancelled and the action still reports success.
            PrintSystemJobInfo jobInfo = jobs.Where(
                a => a.Name == job.JobName &&
                    a.JobIdentifier == job.JobIdentifier)
                .FirstOrDefault();
            jobInfo?.Cancel();
        }
        catch (PrintQueueException ex)
        {
            // Logged as a spooler outage, then rethrown so MainLoop closes the queue and reports
            // failure.
            LogSpoolerError(this.Trace, ex, "Spooler service went offline. Cannot cancel job. [Name: " + this.PrinterName + "]");
            throw ex;
        }
    }

    /// <summary>
    /// Thread only update the status of the queue.
    /// </summary>
    private void ThreadUpdate()
    {
        try
        {
            if (this.InternalQueue == null) throw new NotImplementedException("Internal Queue was null? Throwing for consistency");
            this.InternalQueue.Refresh();
            using PrintJobInfoCollection jobs = this.InternalQueue.GetPrintJobInfoCollection();

            // ToList copies the jobs into SynchPrintJob snapshots before the collection is
            // disposed; each snapshot gets CancelJob, so a cancel goes back through this thread.
            var newJobs = jobs.Select(
                d =>
                    new SynchPrintJob(
                        d.Name,
                        d.JobIdentifier,
                        d.JobStatus,
                        d.TimeJobSubmitted.ToLocalTime(),
                        this.CancelJob)).ToList();

            // Here the purge flag can only go from true to false: 2 jobs left keeps it true, an
            // empty queue clears it, and only a new purge sets it again.
            this.IsPurging = this.IsPurging && newJobs.Any();
            // PreviousState is replaced only by a successful refresh; GetState reads it after the
            // thread signals.
            this.PreviousState = new PrintQueueState(newJobs, this.UserHasAdministrativeAccessToLocalServer)
            {
                IsPurging = this.IsPurging
            };
        }
        catch (PrintQueueException ex)
        {
            LogSpoolerError(this.Trace, ex, "Spooler service went offline. Cannot refresh internal queue. [Name: " + this.PrinterName + "]");
            throw ex;
        }
        catch (NullReferenceException ex)
        {
            this.Trace.Error(ExceptionMessage.Handled(ex, "Got a null reference in PrintQueue..."));
            throw ex;
        }
        catch (RuntimeWrappedException ex)
        {
            this.Trace.Error(ExceptionMessage.Handled(ex, "Unknown error occurred while updating SynchPrintQueue Thread"));
            throw ex;
        }
    }

    /// <summary>
    /// Spin up a thread to perform an action if one doesn't exist already.
    /// </summary>
    private QueueThreadActionState WaitForAction(QueueThreadAction action)
    {
        // Checked before taking the lock, so no action is queued once the object is disposed.
        if (this._isDisposed) throw new ObjectDisposedException("SynchPrintQueue");

        // Only one caller holds an action at a time, so ActionToTake is never overwritten before
        // the thread has run it.
        lock (_threadLock)
        {
            this.StartThreadIfStopped();
            this.ActionToTake = action;
            this.WaitForCommand.Set();

            bool shouldWait = true;
            while (shouldWait)
            {
                // make sure the thread signals it's been done YET.
                if (this.WaitForActionFinish.WaitOne(1500))
                {
                    shouldWait = false;
                }
                else
                {
                    bool isThreadAlive = this._holdingThread?.IsAlive ?? false;
                    if (isThreadAlive)
                    {
                        this.Trace.Info("Synch print queue thread is alive but did not return in time. Wait longer.");
                        shouldWait = true;
                    }
                    else
                    {
                        this.Trace.Warning(
                            "Synch print queue thread died before we could update.");
                        shouldWait = false;
                    }
                }
            }

            // Cleared before the lock is released, so the next caller waits for its own action's
            // signal and not this one's.
            this.WaitForActionFinish.Reset();
        }

        // If the thread died without setting a state, this returns whatever ActionState the action
        // already held.
        return action.ActionState;
    }
}
