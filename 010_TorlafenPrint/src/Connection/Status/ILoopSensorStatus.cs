/*
 * Reads the minimum, middle and maximum loop calibration bytes from a status and builds a loop
 * calibration command that takes no arguments.
 */
namespace Torlafen.Print.Connection.Status
{
    public interface ILoopSensorStatus<TStatus, TCommand>
    {
        byte MinLoopCalibration(TStatus status);
        byte MidLoopCalibration(TStatus status);
        byte MaxLoopCalibration(TStatus status);

        TCommand LoopCalibrationCommand();
    }
}
