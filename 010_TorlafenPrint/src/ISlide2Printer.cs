/*
 * Combines ITorlafenPrinter, a state manager over Slide2PrinterStatus and SlidePrinterByteCommand,
 * ISlidePrinter, core chip, factory defaults and the old ribbon drive.
 */
using Torlafen.Print.Modules;
using Torlafen.Print.Modules.OldRibbonDrive;
using Torlafen.Print.Modules.Slides;
using Torlafen.Print.Printers;
using Torlafen.Print.PrinterDefinitions.Slide;

namespace Torlafen.Print
{
    public interface ISlide2Printer:
        ITorlafenPrinter, IPrinterStateManager<Slide2PrinterStatus, SlidePrinterByteCommand>,
        ISlidePrinter, IHaveCoreChip, IHaveFactoryDefaults, IHaveOldRibbonDrive
    {
    }
}
