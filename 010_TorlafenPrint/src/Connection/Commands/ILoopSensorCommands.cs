/*
 * Declares a builder for the loop calibration command; ILoopSensorStatus exposes the loop
 * calibration bytes.
 */
using Torlafen.Print.PrinterDefinitions;
namespace Torlafen.Print.Connection.Commands
{
	internal interface ILoopSensorCommands
	{
		IPrinterCommand LoopCalibrationCommand();
	}
}
