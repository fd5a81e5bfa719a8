/*
 * Runs all access to one Windows print queue on a dedicated background thread. Callers go through
 * WaitForAction, which stores one QueueThreadAction, signals the worker and blocks until the
 * worker signals back. The result travels in the action's state and, for updates, in
 * PreviousState. The worker opens a LocalPrintServer and PrintQueue lazily and closes them after 4
 * seconds without a command or once they are older than 2 minutes. Spooler online/offline state is
 * static and shared by every instance.
 */
using Torlafen.Common.Logging;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Printing;
using System.Threading;

namespace Torlafen.Print
{
    internal class SynchPrintQueue : IQueueController, IDisposable
    {
        /// <summary>
        /// WaitForAction holds this lock for the whole post-and-wait cycle, so only one caller's
        /// action occupies ActionToTake at a time.
        /// </summary>
        readonly object _threadLock = new object();
        Thread _holdingThread = null;
        bool _isDisposed = false;

        public SynchPrintQueue(
            string printerName,
            ITrace trace)
        {
            PrinterName = printerName;
            Trace = trace;
        }

        /// <summary>
        /// This lock is static, like SpoolerOnline, so all instances serialise spooler-state
        /// changes on it. Each online/offline transition is logged once across all queues.
        /// </summary>
        static object SpoolerErrorLock { get; } = new object();
        QueueThreadAction ActionToTake { get; set; } = QueueThreadAction.Update();
        PrintQueue InternalQueue { get; set; } = null;

        /// <summary>
        /// Null until the first attempt to create a queue. It becomes true if an administrative
        /// queue opened and false once that attempt failed.
        /// </summary>
        public bool? UserHasAdministrativeAccessToLocalServer { get; private set; }

        /// <summary>
        /// Manual reset: it stays signalled after the worker finishes until WaitForAction resets
        /// it. WaitForCommand is auto reset, so each Set releases the worker for one pass.
        /// </summary>
        EventWaitHandle WaitForActionFinish { get; } = new EventWaitHandle(false, EventResetMode.ManualReset);
        EventWaitHandle WaitForCommand { get; } = new EventWaitHandle(false, EventResetMode.AutoReset);
        static bool SpoolerOnline { get; set; }
        string PrinterName { get; }
        DateTime PrintQueueCreated { get; set; }
        LocalPrintServer Server { get; set; }
        ITrace Trace { get; }

        public bool CancelAllJobs()
        {
            // Unknown access, before any queue creation was attempted, is rejected the same way as
            // denied access.
            if (!UserHasAdministrativeAccessToLocalServer.HasValue
                || !UserHasAdministrativeAccessToLocalServer.Value)
            {
                throw new InvalidOperationException("Cannot purge a print queue when the user does not have admin privileges");
            }

            return WaitForAction(QueueThreadAction.Purge());
        }

        public void Dispose()
        {
            // Setting the flag first makes any later WaitForAction throw ObjectDisposedException.
            _isDisposed = true;

            if (_holdingThread != null)
            {
                _holdingThread.Abort();
            }

            WaitForActionFinish?.Dispose();
            WaitForCommand?.Dispose();
            InternalQueue?.Dispose();
            Server?.Dispose();
        }

        public PrintQueueState GetState()
        {
            var success = WaitForAction(QueueThreadAction.Update());
            // On failure this returns null rather than the last successful snapshot.
            if (!success)
                return null;

            return PreviousState;
        }

        /// <summary>
        /// Handed to every SynchPrintJob built in ThreadUpdate as its cancel callback. The success
        /// flag is not passed back.
        /// </summary>
        void CancelJob(SynchPrintJob job)
        {
            WaitForAction(QueueThreadAction.Remove(job));
        }

        void ClosePrintQueue()
        {
            // Whenever InternalQueue is non-null, Server is non-null too, because
            // CreateInternalQueue disposes the server if opening the queue fails.
            if (InternalQueue is null)
                return;

            Trace.Verbose("Disposing of PrintQueue.");
            InternalQueue.Dispose();
            InternalQueue = null;
            Server.Dispose();
            Server = null;
        }

        bool CreateInternalQueue()
        {
            Trace.Verbose("Create new internal queue");
            Server = GetInternalServer();
            if (Server is null)
                return false;

            InternalQueue = GetInternalQueue(Server);
            if (InternalQueue is null)
            {
                // Disposing the server on failure leaves the pair either both open or both null.
                Server.Dispose();
                Server = null;
                return false;
            }

            // Start time for the 2-minute age limit checked in MainLoop.
            PrintQueueCreated = DateTime.Now;
            return true;
        }

        PrintQueue GetInternalQueue(LocalPrintServer server)
        {
            // Administrative access is tried while it is unknown or known to work. Once it fails,
            // the flag stays false and later calls go straight to use access.
            if (!UserHasAdministrativeAccessToLocalServer.HasValue || UserHasAdministrativeAccessToLocalServer.Value)
            {
                try
                {
                    Trace.Verbose($"Creating new PrintQueue. [Access: {PrintSystemDesiredAccess.AdministratePrinter}] [Name: {PrinterName}]");
                    var queue = new PrintQueue(server, PrinterName, PrintSystemDesiredAccess.AdministratePrinter);
                    UserHasAdministrativeAccessToLocalServer = true;
                    return queue;
                }
                catch
                {
                    Trace.Error("Failed to create administrative queue for " + PrinterName);
                    UserHasAdministrativeAccessToLocalServer = false;
                }
            }

            try
            {
                Trace.Verbose($"Creating new PrintQueue. [Access: {PrintSystemDesiredAccess.UsePrinter}] [Name: {PrinterName}]");
                return new PrintQueue(server, PrinterName, PrintSystemDesiredAccess.UsePrinter);
            }
            catch (Exception e)
            {
                Trace.Error(ExceptionMessage.Handled(e, "Printer Server could not be created. [Name: " + PrinterName + "]"));
                return null;
            }
        }

        LocalPrintServer GetInternalServer()
        {
            try
            {
                var server = new LocalPrintServer();

                // Reaching here means the spooler answered, so an earlier offline state is cleared
                // and logged once.
                lock (SpoolerErrorLock)
                {
                    if (!SpoolerOnline)
                    {
                        Trace.Info("Spooler service is online.");
                        SpoolerOnline = true;
                    }
                }

                return server;
            }
            catch (PrintServerException ex)
            {
                // A PrintServerException is taken to mean the spooler is down. Only the
                // online-to-offline change logs an error; repeats log verbosely.
                lock (SpoolerErrorLock)
                {
                    if (SpoolerOnline)
                    {
                        SpoolerOnline = false;
                        Trace.Error(ExceptionMessage.Handled(ex, "Spooler service went offline. Cannot create Print Queue objects. [Name: " + PrinterName + "]"));
                    }
                    else
                    {
                        Trace.Verbose("Spooler service is offline. Cannot create PrintQueue. [Name: " + PrinterName + "]");
                    }
                }
                return null;
            }
            catch (Exception ex)
            {
                Trace.Error(ExceptionMessage.Handled(ex, $"Could not create local print server. [Name: {PrinterName}]"));
                return null;
            }
        }

        void MainLoop()
        {
            while (true)
            {
                // The inner loop waits in 4-second slices, and each timeout with an open queue
                // closes it. An idle queue is therefore released after about 4 seconds and stays
                // closed until the next command.
                int closeAfter = 4;
                while (!WaitForCommand.WaitOne(TimeSpan.FromSeconds(closeAfter)))
                {
                    if (!(InternalQueue is null))
                    {
                        Trace.Verbose($"SynchPrintQueue has not received a command in {closeAfter} seconds. Closing print queue. [Name: {PrinterName}]");
                        ClosePrintQueue();
                    }
                }

                // A queue kept busy never times out above, so this age check forces a reopen. For
                // example, a queue opened 3 minutes ago is closed here and recreated just below.
                var quequeOpenTime = DateTime.Now - PrintQueueCreated;
                var reset = 2;
                if (quequeOpenTime > TimeSpan.FromMinutes(reset) && !(InternalQueue is null))
                {
                    Trace.Verbose($"Internal PrintQueue was alive for more than {reset} minutes. Closing. [Name: {PrinterName}]");
                    ClosePrintQueue();
                }

                try
                {
                    // An open queue is reused; otherwise one is created. If creation fails, the
                    // action is marked Fail without running.
                    if (!(InternalQueue is null) || CreateInternalQueue())
                    {
                        switch (ActionToTake.Title)
                        {
                            case ActionTitle.Update:
                                ThreadUpdate();
                                break;
                            case ActionTitle.Purge:
                                InternalQueue?.Purge();
                                break;
                            case ActionTitle.Remove:
                                ThreadCancelJob(ActionToTake.Arg as SynchPrintJob);
                                break;
                        }

                        ActionToTake.ActionState = QueueThreadActionState.Success;
                    }
                    else
                    {
                        ActionToTake.ActionState = QueueThreadActionState.Fail;
                    }
                }
                catch
                {
                    // Any exception from the action closes the queue, marks the action Fail and
                    // ends the thread. The next WaitForAction starts a new thread.
                    ClosePrintQueue();
                    ActionToTake.ActionState = QueueThreadActionState.Fail;
                    return;
                }
                finally
                {
                    // Runs on success, on failure and on the return above, so the waiting caller
                    // is released in every case.
                    WaitForActionFinish.Set();
                }
            }
        }

        void StartThreadIfStopped()
        {
            if (_holdingThread is null || !_holdingThread.IsAlive)
            {
                // A background thread does not keep the process alive. A thread that ended after
                // an exception is replaced here.
                _holdingThread = new Thread(MainLoop)
                {
                    Name = "SynchPrintQueue:" + PrinterName,
                    IsBackground = true
                };
                _holdingThread.Start();
            }
        }

        void ThreadCancelJob(SynchPrintJob job)
        {
            try
            {
                // Refreshing first makes the job collection current. The job is matched on both
                // name and identifier, as in SynchPrintJob.Equals, and a job that is not found is
                // ignored.
                InternalQueue.Refresh();
                using (var collection = InternalQueue.GetPrintJobInfoCollection())
                {
                    var realPJob = collection
                                   .Where(a => a.Name == job.JobName && a.JobIdentifier == job.JobIdentifier)
                                   .FirstOrDefault();

                    realPJob?.Cancel();
                }
            }
            catch (PrintQueueException ex)
            {
                // After the spooler-state bookkeeping the exception is rethrown, so MainLoop marks
                // the action Fail and the thread restarts on the next call.
                lock (SpoolerErrorLock)
                {
                    if (SpoolerOnline)
                    {
                        SpoolerOnline = false;
                        Trace.Error(ExceptionMessage.Handled(ex, "Spooler service went offline. Cannot cancel job. [Name: " + PrinterName + "]"));
                    }
                    else
                    {
                        Trace.Verbose("Spooler service was offline. Cannot cancel job. [Name: " + PrinterName + "]");
                    }
                }
                throw ex;
            }
        }

        PrintQueueState PreviousState { get; set; }

        void ThreadUpdate()
        {
            try
            {
                InternalQueue.Refresh();
                using (var collection = InternalQueue.GetPrintJobInfoCollection())
                {
                    // ToList runs inside the using block so the jobs are copied before the
                    // collection is disposed. Each copy carries CancelJob as its cancel callback
                    // and a local submit time.
                    var rst = collection.Select(d =>
                        new SynchPrintJob(
                                d.Name,
                                jobIdentifier: d.JobIdentifier,
                                jobStatus: d.JobStatus,
                                timeSubmitted: d.TimeJobSubmitted.ToLocalTime(),
                                cancel: CancelJob))
                        .ToList();
                    // Only replaced on a successful refresh. GetState reads it after the worker
                    // signals.
                    PreviousState = new PrintQueueState(rst, UserHasAdministrativeAccessToLocalServer);
                }
            }
            catch (PrintQueueException ex)
            {
                lock (SpoolerErrorLock)
                {
                    if (SpoolerOnline)
                    {
                        SpoolerOnline = false;
                        Trace.Error(ExceptionMessage.Handled(ex, "Spooler service went offline. Cannot refresh internal queue. [Name: " + PrinterName + "]"));
                    }
                    else
                    {
                        Trace.Verbose("Spooler service was offline. Cannot refresh internal queue. [Name: " + PrinterName + "]");
                    }
                }
                throw ex;
            }
            catch (NullReferenceException ex)
            {
                Trace.Error(ExceptionMessage.Handled(ex, "Got a null reference in PrintQueue..."));
                throw ex;
            }
            catch(System.Runtime.CompilerServices.RuntimeWrappedException ex)
            {
                Trace.Error(ExceptionMessage.Handled(ex, "Unknown error occurred while updating SynchPrintQueue Thread"));
                throw ex;
            }
        }

        bool WaitForAction(QueueThreadAction action)
        {
            if (_isDisposed)
                throw new ObjectDisposedException("SynchPrintQueue");

            lock (_threadLock)
            {
                // The action is stored before WaitForCommand is set, so the worker reads this
                // call's action when it wakes.
                StartThreadIfStopped();
                ActionToTake = action;
                WaitForCommand.Set();

                // Waits in 1.5-second slices. A live but slow worker keeps the caller waiting,
                // while a dead worker ends the wait so the call does not block forever.
                var waitDuration = 1500;
                var waiting = true;
                while (waiting)
                {
                    if (WaitForActionFinish.WaitOne(waitDuration))
                    {
                        waiting = false;
                    }
                    else
                    {
                        if (_holdingThread.IsAlive)
                        {
                            Trace.Info("Synch print queue thread is alive but did not return in time. Wait longer.");
                            waiting = true;
                        }
                        else
                        {
                            Trace.Warning("Synch print queue thread died before we could update.");
                            waiting = false;
                        }
                    }
                }

                // Reset before the lock is released, so the next caller does not see this call's
                // finish signal.
                WaitForActionFinish.Reset();
            }

            // Reads the state the worker wrote on this same action object.
            return action.ActionState == QueueThreadActionState.Success;
        }
    }
}
