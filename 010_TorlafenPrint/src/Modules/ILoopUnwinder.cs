/*
 * The public side exposes loop creation as one property. The internal contract reads the flag from
 * a status and builds its setter command, which takes the current status alongside the new flag.
 */
using Torlafen.Print.Connection;
using Torlafen.Print.PrinterDefinitions;
using Torlafen.Print.Utilities;

namespace Torlafen.Print.Modules
{
    public interface ILoopUnwinder
    {
        IPrinterProperty<bool> EnableLoopCreation { get; }

    }

    internal interface ILoopUnwinderFlagStatus<TStatus, TCommand>
    {
        bool EnableLoopCreation(TStatus status);
        TCommand SetEnableLoopCreation(TStatus status, bool enabled);
    }
}
