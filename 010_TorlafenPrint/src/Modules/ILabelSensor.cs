/*
 * A label sensor view. The top-of-form sensor mode is a settable printer property, and the low,
 * high and calibration readings are read-only ints.
 */
using Optional;
using Torlafen.Print.Connection.Commands;
using Torlafen.Print.Connection.Status;
using Torlafen.Print.DeviceInterface;
using Torlafen.Print.Printers;

namespace Torlafen.Print.Modules
{
    public interface ILabelSensor
    {
        IPrinterProperty<TopOfFormSensorModes> TopOfFormSensorMode { get; }
        int TopOfFormSensorLow { get; }
        int TopOfFormSensorHigh { get; }
        int TofSensorCalibration { get; }
    }
}
