/*
 * Enums for print queue outcomes and queue thread action states, plus a controller contract that
 * cancels every job and reports the System.Printing queue state.
 */
using System.Printing;

namespace Torlafen.Print.CustomPrintQueue
{
    public enum PrintQueueErrors
    {
        None,
        Privileges,
        GenericFailure
    }

    internal enum ActionTitle
    {
        Terminate,
        Update,
        Remove,
        Purge
    }

    public enum QueueThreadActionState
    {
        InProgress,
        Success,
        Fail
    }

    public interface IQueueController
    {
        PrintQueueErrors CancelAllJobs();
        PrintQueueState GetState();
    }
}
