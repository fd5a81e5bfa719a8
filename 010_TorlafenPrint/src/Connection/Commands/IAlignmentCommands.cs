/*
 * Builds printer commands for alignment settings. Each member returns an IPrinterCommand and sends
 * nothing itself, so the result has to be sent separately, for example through
 * IPrinterConnection.SendCommand. Offsets come in plain and Factory-prefixed pairs for cutter,
 * horizontal, present and top-of-form, plus switches for the horizontal scan.
 */
using Torlafen.Print.PrinterDefinitions;
using Torlafen.Print.Connection;

namespace Torlafen.Print.Connection.Commands
{
    internal interface IAlignmentCommands
    {
        IPrinterCommand CutterOffset(int cutterOffset);
        IPrinterCommand FactoryCutterOffset(int cutterOffset);
        IPrinterCommand FactoryHorizontalOffset(int horizontalOffset);
        IPrinterCommand FactoryPresentOffset(int presentOffset);
        IPrinterCommand FactoryTopOfFormOffset(int topOfFormOffset);
        IPrinterCommand HorizontalOffset(int horizontalOffset);
        IPrinterCommand HorizontalScanEnabled(bool enabled);
        IPrinterCommand HorizontalScanSkipCount(int count);
        IPrinterCommand PresentOffset(int presentOffset);
        IPrinterCommand TopOfFormOffset(int topOfFormOffset);
    }
}
