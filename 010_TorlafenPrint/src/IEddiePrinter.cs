/*
 * Eddie printer contract: common printer behaviour, a state manager over Eddie status and byte
 * commands, and capability interfaces including ink cartridge and print head, plus Eddie settings.
 */
using Torlafen.Print.Modules;
using Torlafen.Print.Modules.Errors;
using Torlafen.Print.Printers;
using Torlafen.Print.PrinterDefinitions.Eddie;
using Torlafen.Print.Connection;

namespace Torlafen.Print
{
    public interface IEddiePrinter:
        ITorlafenPrinter, IPrinterStateManager<EddieStatus, EddieByteCommand>,
        IHaveCoreChip, IHaveFactoryDefaults, IHaveInkCartridge, IHavePrintHead,
        IHaveInterfaceChip, IHaveInkLowValues, IHaveNetworkConnection
    {
        IEddieSettings EddieSettings { get; }
    }
}
