/*
 * Tracks one print job's name, identifier, state, page count and elapsed time. State comes from a
 * spooler job's status, and counts grow through deltas or merged jobs, with each growth raising
 * JobUpdated. Two jobs are equal when both identifier and name match.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Printing;
using Torlafen.Print.CustomPrintQueue;

namespace Torlafen.Print.Statistics
{
    [DebuggerDisplay("{JobName} - {JobIdentifier}")]
    public class PrintJob
    {
        public string JobName { get; private set; } = "";

        public PrintJob(string jobName, int jobIdentifier)
        {
            JobName = jobName;
            JobIdentifier = jobIdentifier;
        }

        public PrintJob(int jobIdentifier, string jobName, int pageCount, TimeSpan timeElapsed)
        {
            JobIdentifier = jobIdentifier;
            JobName = jobName;
            PageCount = pageCount;
            TimeElapsed = timeElapsed;
        }

        public PrintJob()
        {
        }

        /// <summary>
        /// State is mapped from the spooler status at once, and cancelling is delegated to the
        /// spooler job's Cancel method.
        /// </summary>
        public PrintJob(SynchPrintJob job)
        {
            JobName = job.JobName;
            JobIdentifier = job.JobIdentifier;
            UpdateState(job);
            CancelAction = job.Cancel;
        }

        public event EventHandler JobUpdated;

        public JobState CurrentState { get; private set; }

        public int JobIdentifier { get; private set; }

        public int PageCount { get; private set; }

        public TimeSpan TimeElapsed { get; private set; }

        /// <summary>
        /// Only the SynchPrintJob constructor assigns this action.
        /// </summary>
        private Action CancelAction { get; }

        public void Cancel()
        {
            CancelAction.Invoke();
        }

        public override bool Equals(object obj)
        {
            if (obj is PrintJob job)
            {
                return job.JobIdentifier == JobIdentifier && job.JobName == JobName;
            }

            return false;
        }

        public override int GetHashCode()
        {
            // Combines the same two fields Equals compares, so equal jobs share a hash code.
            var hashCode = -1982757282;
            hashCode = hashCode * -1521134295 + JobIdentifier.GetHashCode();
            hashCode = hashCode * -1521134295 + EqualityComparer<string>.Default.GetHashCode(JobName);
            return hashCode;
        }

        /// <summary>
        /// In cases of multiple copies, include only the final state of a print job.
        /// </summary>
        /// <param name="job"></param>
        public virtual void Combine(PrintJob job)
        {
            // Time and pages from the other job are added to this job's totals, not replaced.
            TimeElapsed += job.TimeElapsed;
            PageCount += job.PageCount;
            JobUpdated?.Invoke(this, new EventArgs());
        }

        public virtual void RecordUpdate(PrintJobDelta delta)
        {
            // Adds a delta's pages and time, so deltas of 3 and 5 pages sum to 8 pages on the job.
            TimeElapsed += delta.TimeDelta;
            PageCount += delta.PrintsDelta;
            JobUpdated?.Invoke(this, new EventArgs());
        }

        public void UpdateState(SynchPrintJob job)
        {
            // PrintJobStatus is a flags enumeration, so the cases test individual flags in order
            // of precedence and a combined status such as Printing with another flag still maps.
            switch (job.JobStatus)
            {
                case var s when (s & (PrintJobStatus.Printed | PrintJobStatus.Completed)) != 0:
                    CurrentState = JobState.Finished;
                    break;

                case var s when (s & (PrintJobStatus.Deleting | PrintJobStatus.Deleted)) != 0:
                    CurrentState = JobState.Cancelled;
                    break;

                case PrintJobStatus.Spooling:
                    CurrentState = JobState.Queued;
                    break;

                case var s when (s & PrintJobStatus.Printing) != 0:
                    CurrentState = JobState.Printing;
                    break;

                default:
                    CurrentState = JobState.Queued;
                    break;
            }
        }
    }
}
