/*
 * Reads the top-of-form sensor calibration, mode, low byte and high byte from a status, and builds
 * a command that selects the sensor mode.
 */
namespace Torlafen.Print.Modules
{
    public interface ILabelFeedStatus<TStatus, TCommand>
    {
        byte TOFSensorCalibration(TStatus status);
        TopOfFormSensorModes TOFSensorMode(TStatus status);
        byte TopOfFormSensorLow(TStatus status);
        byte TopOfFormSensorHigh(TStatus status);

        TCommand SetTopOfFormCommand(TopOfFormSensorModes mode);
    }
}
