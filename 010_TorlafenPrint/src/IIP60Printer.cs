/*
 * Combines ITorlafenPrinter, a state manager over IP60Status and IP60ByteCommand, and fifteen
 * module interfaces. Of the printer types here, only it includes continuous feed and virtual
 * buttons.
 */
using Torlafen.Print.Modules;
using Torlafen.Print.Printers;
using Torlafen.Print.Printers.IP60Definitions;
using Torlafen.Print.PrinterDefinitions.IP60;

namespace Torlafen.Print
{
    public interface IIP60Printer:
        ITorlafenPrinter, IPrinterStateManager<IP60Status, IP60ByteCommand>,
        IHaveAlignment, IHaveContinuousFeed, IHaveCoreChip, IHaveEdgeScan, IHaveFactoryDefaults, IHaveFrhh,
        IHaveInkCartridge, IHaveInkLowValues, IHaveInterfaceChip, IHaveLoopUnwinder, IHavePaperChip,
        IHavePrintHead, IHaveProductionTests, IHaveStockFeed, IHaveVirtualButtons
    {
    }
}
