/*
 * Declares the J4000 as a Torlafen printer whose state manager works on J4000 status and byte
 * commands, joined with one module interface per hardware feature it exposes.
 */
using Torlafen.Print.Modules;
using Torlafen.Print.OEM.J4000Definitions;
using Torlafen.Print.Printers;

namespace Torlafen.Print.OEM
{
    public interface IJ4000Printer:
        ITorlafenPrinter, IPrinterStateManager<J4000Status, J4000ByteCommand>,
        IHaveAlignment, IHaveCoreChip, IHaveEdgeScan, IHaveFactoryDefaults, IHaveFeedBehaviorSettings, IHaveFrhh,
        IHaveInkCartridge, IHaveInkLowValues, IHaveInterfaceChip, IHaveLabelSensor, IHaveLoopSensor,
        IHaveNetworkConnection, IHavePrintHead, IHaveProductionTests, IHaveStockFeed
    {
    }
}
