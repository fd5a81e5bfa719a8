/*
 * Combines ITorlafenPrinter, a state manager over CassetteEvoStatus and CassetteEvoByteCommand,
 * ICassettePrinter and module interfaces into one type without adding members.
 */
using Torlafen.Print.Modules;
using Torlafen.Print.Modules.Autoloader;
using Torlafen.Print.Printers;
using Torlafen.Print.PrinterDefinitions.CassetteEvo;

namespace Torlafen.Print
{
    public interface ICassetteEvoPrinter:
        ITorlafenPrinter, IPrinterStateManager<CassetteEvoStatus, CassetteEvoByteCommand>,
        ICassettePrinter, IHaveCoreChip, IHaveFactoryDefaults, IHaveInterfaceChip, IHaveNetworkConnection
    {
    }
}
