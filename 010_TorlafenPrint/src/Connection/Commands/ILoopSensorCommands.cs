namespace Torlafen.Print.Connection.Commands
{
	internal interface ILoopSensorCommands
	{
		IPrinterCommand LoopCalibrationCommand();
	}
}
