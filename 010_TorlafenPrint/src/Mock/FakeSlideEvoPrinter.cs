/*
 * Fakes a slide printer by typing the generic fake state manager to the SlideEvo status and
 * command types; both constructors pass straight to that base, which supplies the fake device
 * interface.
 */
using Torlafen.Print.Modules.Ribbon;
using Torlafen.Print.Modules.Slides;
using Torlafen.Print.PrinterDefinitions.SlideEvo;
using Torlafen.Print.Printers;

namespace Torlafen.Print.Mock
{
    public class FakeSlideEvoPrinter : FakeStateManager<SlideEvoStatus, SlideEvoByteCommand>, ISlidePrinter
    {
        public FakeSlideEvoPrinter(string printerName) : base(printerName)
        {
        }

        public FakeSlideEvoPrinter(string printerName, string driverName) : base(printerName, driverName)
        {
        }

        public IRibbonModule Ribbon { get; }
        public ISlideProperties Settings { get; }
    }
}
