/*
 * Combines ITorlafenPrinter, a state manager over LX3000Status and LX3000ByteCommand, and module
 * interfaces. Of the printer types here, only it uses IHaveInkBottleCartridge instead of an ink
 * cartridge.
 */
using Torlafen.Print.Modules;
using Torlafen.Print.Printers;
using Torlafen.Print.PrinterDefinitions.LX3000;

namespace Torlafen.Print
{
    public interface ILX3000Printer:
        ITorlafenPrinter, IPrinterStateManager<LX3000Status, LX3000ByteCommand>,
        IHaveAlignment, IHaveCoreChip, IHaveEdgeScan, IHaveFactoryDefaults, IHaveFeedBehaviorSettings, IHaveFrhh,
        IHaveInkBottleCartridge, IHaveInterfaceChip, IHaveLabelSensor, IHaveLoopSensor, IHaveNetworkConnection,
        IHavePrintHead, IHaveProductionTests, IHaveStockFeed
    {
    }
}
