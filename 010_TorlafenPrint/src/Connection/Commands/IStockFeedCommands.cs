/*
 * Builds stock feed commands without sending them: a feed movement over a distance in a
 * FeedDirection, paper-out and loop sensor calibration, present mode with its count and timer,
 * four separate speed settings, and a cutter toggle.
 */
using Torlafen.Print.PrinterDefinitions;
using Torlafen.Print.Connection;
using Torlafen.Print.Modules;

namespace Torlafen.Print.Connection.Commands
{
    internal interface IStockFeedCommands
    {
        IPrinterCommand DoFeedMovement(int dpiDistance, FeedDirection direction);
        IPrinterCommand PaperOutCalibrationCommand();
        IPrinterCommand LoopSensorCalibrationCommand();
        IPrinterCommand SetPresentModeCommand(StockPresentMode mode);
        IPrinterCommand SetPresentOnCountCommand(int numLabels);
        IPrinterCommand SetPresentTimerCommand(int seconds);
        IPrinterCommand SetRollFeedSpeedCommand(int speed);
        IPrinterCommand SetFeedSpeedCommand(int speed);
        IPrinterCommand SetPrintSpeedCommand(int speed);
        IPrinterCommand SetReverseSpeedCommand(int speed);
        IPrinterCommand ToggleCutterCommand();
    }
}
