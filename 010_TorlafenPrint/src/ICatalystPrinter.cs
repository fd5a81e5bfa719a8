/*
 * Combines the common printer interface, a state manager typed on Catalyst status and byte
 * commands, and many capability interfaces into one Catalyst contract, adding its settings.
 */
using Torlafen.Print.Modules;
using Torlafen.Print.Modules.Errors;
using Torlafen.Print.Printers;
using Torlafen.Print.PrinterDefinitions.Catalyst;
using Torlafen.Print.Connection;

namespace Torlafen.Print
{
    public interface ICatalystPrinter:
        ITorlafenPrinter, IPrinterStateManager<CatalystStatus, CatalystByteCommand>,
        IHaveAlignment, IHaveCoreChip, IHaveFactoryDefaults, IHaveInterfaceChip,
        IHaveLabelSensor, IHaveLoopUnwinder, IHaveNetworkConnection, IHavePaperChip,
        IHaveProductionTests, IHaveStockFeed, IHaveCutCounter, IHaveXyCutter
    {
        ICatalystSettings Settings { get; }
    }

}
