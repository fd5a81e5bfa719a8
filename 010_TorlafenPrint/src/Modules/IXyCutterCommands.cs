/*
 * Declares builders for XY cutter settings and actions. These cover absolute cutting pressure plus
 * signed pressure offsets for each direction, cutting adjustment factors, HPGL horizontal and
 * vertical offsets, user cutting pressure, and cutter and horizontal offsets. It also covers
 * knife-down calibration and two on-off switches: side cutting, and aborting a cut when the cover
 * opens.
 */
using Torlafen.Print.Connection;
using Torlafen.Print.Connection.Commands;

namespace Torlafen.Print.Modules
{
	internal interface IXyCutterCommands
	{
		IPrinterCommand SetCuttingPressureCommand(byte pressure);
		IPrinterCommand SetRightToLeftPressureOffsetCommand(sbyte pressure);
		IPrinterCommand SetLeftToRightPressureOffsetCommand(sbyte pressure);
		IPrinterCommand SetForwardPressureOffsetCommand(sbyte pressure);
		IPrinterCommand SetReversePressureOffsetCommand(sbyte pressure);
		IPrinterCommand SetXyCuttingAdjustmentFactorCommand(sbyte v);
		IPrinterCommand SetUserXyCutAdjustFactorCommand(sbyte v);
		IPrinterCommand SetHpglHorizontalOffsetCommand(sbyte v);
		IPrinterCommand SetHpglVerticalOffsetCommand(sbyte v);
		IPrinterCommand SetUserCuttingPressure(sbyte v);
		IPrinterCommand KnifeDownCalibrationCommand();
		IPrinterCommand SetUserCutterOffset(sbyte v);
		IPrinterCommand SetUserHorizontalOffset(sbyte v);
		/// <summary>
		/// The factory offsets take unsigned 16-bit values, while the user offsets above take
		/// signed bytes, matching the types in IAlignmentStatus.
		/// </summary>
		IPrinterCommand SetFactoryCutterOffset(ushort v);
		IPrinterCommand SetFactoryHorizontalOffset(ushort v);
		IPrinterCommand SetSideCutEnabledCommand(bool value);
		IPrinterCommand SetAbortCutOnCoverOpenCommand(bool value);
	}
}
