/*
 * Reports the loop sensor's minimum, middle and maximum calibration bytes.
 */
namespace Torlafen.Print.Connection.Status
{
	internal interface ILoopSensorStatus
	{
		byte MaxLoopCalibration { get; }
		byte MidLoopCalibration { get; }
		byte MinLoopCalibration { get; }
	}
}
