/*
 * Holds a snapshot of one spooler job plus an optional cancel callback. Two jobs count as equal
 * when name and identifier match, regardless of status or submit time.
 */
using System;
using System.Collections.Generic;
using System.Printing;

namespace Torlafen.Print
{
    public class SynchPrintJob
    {
        /// <summary>
        /// Short form: status Completed, submit time now, and no cancel callback.
        /// </summary>
        public SynchPrintJob(string jobName, int jobIdentifier)
            : this(jobName,
                   jobIdentifier,
                   jobStatus: PrintJobStatus.Completed,
                   timeSubmitted: DateTime.Now.ToLocalTime(),
                   cancel: null)
        {
        }

        public string JobName { get; } = "";

        public SynchPrintJob(
            string jobName,
            int jobIdentifier,
            PrintJobStatus jobStatus,
            DateTime timeSubmitted,
            Action<SynchPrintJob> cancel)
        {
            JobName = jobName;
            JobStatus = jobStatus;
            TimeSubmitted = timeSubmitted;
            JobIdentifier = jobIdentifier;
            InnerCancel = cancel;
        }

        /// <summary>
        /// Each read returns a new delegate that passes this job to the callback. With no callback
        /// it does nothing.
        /// </summary>
        public Action Cancel { get => new Action(() => InnerCancel?.Invoke(this)); }
        public int JobIdentifier { get; }
        public PrintJobStatus JobStatus { get; }
        public DateTime TimeSubmitted { get; }
        Action<SynchPrintJob> InnerCancel { get; }

        public override bool Equals(object obj)
        {
            if (obj is SynchPrintJob job)
            {
                return job.JobIdentifier == JobIdentifier
                       && job.JobName == JobName;
            }

            return false;
        }

        public override int GetHashCode()
        {
            // Combines the same two fields that Equals compares, so equal jobs hash alike. The
            // multiplications wrap on overflow in the default unchecked context.
            var hashCode = -1636411234;
            hashCode = (hashCode * -1521134295) + EqualityComparer<string>.Default.GetHashCode(JobName);
            hashCode = (hashCode * -1521134295) + JobIdentifier.GetHashCode();
            return hashCode;
        }
    }
}
