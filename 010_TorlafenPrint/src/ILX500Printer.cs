using Torlafen.Print.Modules;
using Torlafen.Print.Modules.Errors;
using Torlafen.Print.Printers;
using Torlafen.Print.PrinterDefinitions.LX500;
using Torlafen.Print.Connection;

namespace Torlafen.Print
{
    /// <summary>
    /// Interface for functions that pertain to the Torlafen LX series printers.
    /// </summary>
    public interface ILX500Printer:
        ITorlafenPrinter, IPrinterStateManager<LX500Status, LX500ByteCommand>,
        IHaveAlignment, IHaveCoreChip, IHaveEdgeScan, IHaveFactoryDefaults, ILabelPrinter,
        IHaveStockFeed, IHaveLabelSensor, IHaveFeedBehaviorSettings, IHaveVirtualButtons,
        IHavePrintHead, IHaveInkCartridge
    {
        bool HasRfid { get; }
    }
}
