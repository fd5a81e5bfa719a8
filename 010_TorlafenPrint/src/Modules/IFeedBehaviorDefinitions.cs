/*
 * Reads the old-style feed flag from a status and builds a command that changes it. Building that
 * command also needs the current status.
 */
using Torlafen.Print.PrinterDefinitions;

namespace Torlafen.Print.Modules
{
    public interface IFeedBehaviorDefinitions<TStatus, TCommand>
    {
        bool GetEnableOldStyleFeed(TStatus status);
        TCommand SetOldStyleFeedEnabled(TStatus status, bool enabled);
    }
}
