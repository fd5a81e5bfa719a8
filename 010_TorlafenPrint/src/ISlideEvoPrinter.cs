/*
 * Combines ISlidePrinter with core chip, factory defaults, interface chip, network connection and
 * puffer, and a state manager over SlideEvoStatus and SlideEvoByteCommand. It has no old ribbon
 * drive.
 */
using Torlafen.Print.Modules;
using Torlafen.Print.Modules.Puffer;
using Torlafen.Print.Modules.Slides;
using Torlafen.Print.Printers;
using Torlafen.Print.PrinterDefinitions.SlideEvo;

namespace Torlafen.Print
{
    public interface ISlideEvoPrinter:
        ITorlafenPrinter, IPrinterStateManager<SlideEvoStatus, SlideEvoByteCommand>,
        ISlidePrinter, IHaveCoreChip, IHaveFactoryDefaults, IHaveInterfaceChip, IHaveNetworkConnection, IHavePuffer
    {
    }
}
