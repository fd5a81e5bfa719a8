/*
 * Matches ILX3000Printer's modules, except that ink cartridge and ink-low values replace the ink
 * bottle and network connection is absent. Its state manager is over LX910Status and
 * LX910ByteCommand.
 */
using Torlafen.Print.Modules;
using Torlafen.Print.Printers;
using Torlafen.Print.PrinterDefinitions.LX910;

namespace Torlafen.Print
{
    public interface ILX910Printer:
        ITorlafenPrinter, IPrinterStateManager<LX910Status, LX910ByteCommand>,
        IHaveAlignment, IHaveCoreChip, IHaveEdgeScan, IHaveFactoryDefaults, IHaveFeedBehaviorSettings, IHaveFrhh,
        IHaveInkCartridge, IHaveInkLowValues, IHaveInterfaceChip, IHaveLabelSensor, IHaveLoopSensor,
        IHavePrintHead, IHaveProductionTests, IHaveStockFeed
    {
    }
}
