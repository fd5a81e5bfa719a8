/*
 * Combines ITorlafenPrinter, a state manager over LX600Status and LX600ByteCommand, and fourteen
 * module interfaces, including cut counter and loop unwinder; ILX610Printer repeats all of them.
 */
using Torlafen.Print.Modules;
using Torlafen.Print.Printers;
using Torlafen.Print.PrinterDefinitions.LX600;

namespace Torlafen.Print
{
    public interface ILX600Printer:
        ITorlafenPrinter, IPrinterStateManager<LX600Status, LX600ByteCommand>,
        IHaveAlignment, IHaveCoreChip, IHaveCutCounter, IHaveEdgeScan, IHaveFactoryDefaults, IHaveFrhh,
        IHaveInkCartridge, IHaveInkLowValues, IHaveInterfaceChip, IHaveLabelSensor, IHaveLoopUnwinder,
        IHavePrintHead, IHaveProductionTests, IHaveStockFeed
    {
    }
}
