/*
 * Statuses an aggregator reports while it collects values and runs its deferred action.
 */
namespace Torlafen.Common
{
    public enum AggregatorState
    {
        AllChangesSaved,
        Editing,
        UnexpectedError,
        WaitUntilExecuteAvailable,
        ActionFailed
    }
}
