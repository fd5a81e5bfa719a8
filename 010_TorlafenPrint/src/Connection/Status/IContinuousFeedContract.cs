/*
 * Internal contract that reads the strip size byte from a status and builds a command that sets it
 * in counts.
 */
namespace Torlafen.Print.Connection.Status
{
    internal interface IContinuousFeedContract<TStatus, TCommand>
    {
        byte GetStripSize(TStatus status);
        TCommand SetStripSize(byte counts);
    }
}
