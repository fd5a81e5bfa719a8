/*
 * Builds printer commands for ribbon burn levels and ribbon calibration.
 */
namespace Torlafen.Print.Connection.Commands
{
	internal interface IRibbonCommands
	{
		PrinterCommand RibbonBurnColor2(int value);
		PrinterCommand RibbonBurnMono2(int value);

		PrinterCommand RibbonCalibration();
	}
}
