/*
 * Holds a read-only snapshot of one spooler job, taken on the queue thread, together with a
 * delegate that routes a cancel request back to that thread. Equality and hashing use only the
 * name and identifier. A job rebuilt from those two values therefore matches the live snapshot,
 * whatever its status or submission time.
 */
using System;
using System.Collections.Generic;
using System.Printing;

namespace Torlafen.Print.CustomPrintQueue;

/// <summary>
/// Class to report information about a running print job for use with SynchPrintQueue.
/// </summary>
public class SynchPrintJob
{
    /// <summary>
    /// Create a synchronization print job.
    /// The information for this is read-only once it is returned to a client.
    /// </summary>
    /// <param name="jobName">Gets the name of the print job.</param>
    /// <param name="jobIdentifier">Gets a number that uniquely identifies this print job.</param>
    public SynchPrintJob(string jobName, int jobIdentifier)
        : this(jobName, jobIdentifier, PrintJobStatus.Completed, DateTime.Now.ToLocalTime(), null)
    {
    }

    /// <summary>
    /// Gets the name of the print job.
    /// </summary>
    public string JobName { get; } = "";

    /// <summary>
    /// Create a synchronization print job.
    /// The information for this is read-only once it is returned to a client.
    /// </summary>
    /// <param name="jobName">Gets the name of the print job.</param>
    /// <param name="jobIdentifier">Gets a number that uniquely identifies this print job.</param>
    /// <param name="jobStatus">Gets the current status of the print job.</param>
    /// <param name="timeSubmitted">Gets the time the print job was submitted to the print queue.</param>
    /// <param name="cancel">Gets an action to cancel a print job.</param>
    public SynchPrintJob(string jobName, int jobIdentifier, PrintJobStatus jobStatus, DateTime timeSubmitted, Action<SynchPrintJob> cancel)
    {
        JobName = jobName;
        JobStatus = jobStatus;
        TimeSubmitted = timeSubmitted;
        JobIdentifier = jobIdentifier;
        // Null is allowed; the two-argument constructor passes null, and a job built that way
        // cannot cancel anything.
        InnerCancel = cancel;
    }

    /// <summary>
    /// Gets an action to cancel a print job.
    /// </summary>
    public Action Cancel
    {
        // Each read returns a new closure that hands this job to the inner delegate; when there is
        // no delegate, invoking it does nothing.
        get => () => { InnerCancel?.Invoke(this); };
    }

    /// <summary>
    /// Gets a number that uniquely identifies this print job.
    /// </summary>
    public int JobIdentifier { get; }

    /// <summary>
    /// Gets the current status of the print job.
    /// </summary>
    public PrintJobStatus JobStatus { get; }

    /// <summary>
    /// Gets the time the print job was submitted to the print queue.
    /// </summary>
    public DateTime TimeSubmitted { get; }

    /// <summary>
    /// Gets an inner cancel action.
    /// </summary>
    private Action<SynchPrintJob> InnerCancel { get; }

    /// <summary>
    /// Provide an equals comparison override for this class so we can use the built in for jobs.
    /// Typically used for enumerating and finding the location.
    /// </summary>
    /// <param name="obj">The object being compared to.</param>
    /// <returns>Two jobs are equal if their job name and job identifier are equal.</returns>
    public override bool Equals(object obj)
    {
        if (obj is SynchPrintJob job)
        {
            // Status and submission time are ignored, so two snapshots of the same job taken at
            // different moments compare equal.
            return job.JobIdentifier == this.JobIdentifier
                && job.JobName == this.JobName;
        }

        return false;
    }

    /// <summary>
    /// Create a hash code from name and Int.
    /// </summary>
    /// <returns>A hash code.</returns>
    public override int GetHashCode()
    {
        // unchecked lets the multiply-and-add wrap on overflow instead of throwing; it combines
        // the same two fields that Equals compares, so equal jobs always hash alike.
        unchecked
        {
            int hashCode = -1636411234;
            hashCode = (hashCode * -1521134295) + EqualityComparer<string>.Default.GetHashCode(this.JobName);
            hashCode = (hashCode * -1521134295) + this.JobIdentifier.GetHashCode();
            return hashCode;
        }
    }
}
