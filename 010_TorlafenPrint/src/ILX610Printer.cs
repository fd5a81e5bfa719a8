/*
 * Combines ITorlafenPrinter, a state manager over LX610Status and LX610ByteCommand, and every
 * module of ILX600Printer plus IHavePaperChip and IHaveXyCutter, without inheriting ILX600Printer
 * itself.
 */
using Torlafen.Print.Modules;
using Torlafen.Print.Printers;
using Torlafen.Print.PrinterDefinitions.LX610;

namespace Torlafen.Print
{
    public interface ILX610Printer:
        ITorlafenPrinter, IPrinterStateManager<LX610Status, LX610ByteCommand>,
        IHaveAlignment, IHaveCoreChip, IHaveCutCounter, IHaveEdgeScan, IHaveFactoryDefaults, IHaveFrhh,
        IHaveInkCartridge, IHaveInkLowValues, IHaveInterfaceChip, IHaveLabelSensor, IHaveLoopUnwinder,
        IHavePaperChip, IHavePrintHead, IHaveProductionTests, IHaveStockFeed, IHaveXyCutter
    {
    }
}
