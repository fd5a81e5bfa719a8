/*
 * Carries one immutable snapshot of a print queue: the jobs in it, whether a purge is still
 * running, and whether administrative access to the queue was obtained.
 */
using System.Collections.Generic;
using System.Linq;

namespace Torlafen.Print.CustomPrintQueue;

/// <summary>
/// Return class that provides information about the state of the Queue when requested.
/// </summary>
public record PrintQueueState
{
    /// <summary>
    /// Create a PrintQueueState instance.
    /// </summary>
    /// <param name="queuedJobs">The list of jobs in the queue.</param>
    /// <param name="userHasAdministrativeAccessToLocalServer">Whether the user has administrative access to the queue.</param>
    public PrintQueueState(
        IEnumerable<SynchPrintJob> queuedJobs,
        bool? userHasAdministrativeAccessToLocalServer
        )
    {
        // The sequence is enumerated once here to fill IsJobsInQueue, which is never recomputed.
        this.QueuedJobs = queuedJobs;
        // Null means the access level has not been determined yet, as in Empty.
        this.UserHasAdministrativeAccessToLocalServer = userHasAdministrativeAccessToLocalServer;
        this.IsJobsInQueue = this.QueuedJobs.Any();
    }

    /// <summary>
    /// The list of jobs in the queue.
    /// </summary>
    public IEnumerable<SynchPrintJob> QueuedJobs { get; }

    /// <summary>
    /// True when the job sequence held at least one job at construction.
    /// </summary>
    public bool IsJobsInQueue { get; }

    /// <summary>
    /// Flag to indicate if the printer is purging.
    /// </summary>
    public bool IsPurging { get; init; }

    /// <summary>
    /// Whether the user has administrative access to the queue.
    /// </summary>
    public bool? UserHasAdministrativeAccessToLocalServer { get; }

    /// <summary>
    /// Create an empty PrintQueueState instance.
    /// </summary>
    /// <returns>An empty PrintQueueState instance.</returns>
    public static PrintQueueState Empty() => new(Enumerable.Empty<SynchPrintJob>(), null);
}
