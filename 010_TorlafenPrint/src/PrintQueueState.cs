/*
 * Immutable print-queue snapshot, created only through the internal constructor or Empty, with its
 * job-presence flag computed once at construction.
 */
using System.Collections.Generic;
using System.Linq;

namespace Torlafen.Print;
public record PrintQueueState
{
    internal PrintQueueState(IEnumerable<SynchPrintJob> queuedJobs, bool? userHasAdministrativeAccessToLocalServer)
    {
        QueuedJobs = queuedJobs;
        UserHasAdministrativeAccessToLocalServer = userHasAdministrativeAccessToLocalServer;
        // Any() runs only here, so the flag stays fixed even if a lazy QueuedJobs sequence later
        // yields different items.
        IsJobsInQueue = QueuedJobs.Any();
    }

    internal static PrintQueueState Empty() => new(Enumerable.Empty<SynchPrintJob>(), null);

    public IEnumerable<SynchPrintJob> QueuedJobs { get; }

    public bool IsJobsInQueue { get; }

    public bool? UserHasAdministrativeAccessToLocalServer { get; }
}
