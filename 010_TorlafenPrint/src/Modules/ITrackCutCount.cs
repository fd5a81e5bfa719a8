/*
 * The count since the last reset is a ushort, 0 to 65535, while the total is a uint.
 */
namespace Torlafen.Print.Modules
{
    internal interface ITrackCutCount<TStatus, TCommand>
    {
        ushort CutsSinceLastReset(TStatus status);
        uint TotalNumberOfCuts(TStatus status);
        TCommand GetResetCutCounterCommand();
    }
}
