/*
 * AA and top-of-form sensor readings and calibration bytes, plus the current TopOfFormSensorMode.
 */
namespace Torlafen.Print.Connection.Status
{
    internal interface ILabelFeedStatus
    {
        byte AASensorCalibration { get; }
        byte AASensorValue { get; }
        byte TOFSensorCalibration { get; }
        TopOfFormSensorMode TOFSensorMode { get; }
        byte TopOfFormSensorLow { get; }
        byte TopOfFormSensorHigh { get; }
    }
}
