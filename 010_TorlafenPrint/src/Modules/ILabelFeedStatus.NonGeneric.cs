/*
 * Reports the top-of-form sensor's mode and calibration byte, along with its low and high readings
 * as raw bytes.
 */
using Torlafen.Print.Connection;
using Torlafen.Print.Connection.Commands;
using Torlafen.Print.Connection.Status;

namespace Torlafen.Print.Modules
{
	internal interface ILabelFeedStatus
	{
		byte TOFSensorCalibration { get; }
		TopOfFormSensorMode TOFSensorMode { get; }
		byte TopOfFormSensorLow { get; }
		byte TopOfFormSensorHigh { get; }
	}
}
