using Torlafen.Print.Printers;

namespace Torlafen.Print
{
    /// <summary>
    /// Printer properties with a settable flag for stopping printing on low ink.
    /// </summary>
    public interface IStopPrintOnInkLow : IPrinterProperties
    {
        IPrinterProperty<bool> StopPrintOnInkLowEnabled { get; }
    }
}
