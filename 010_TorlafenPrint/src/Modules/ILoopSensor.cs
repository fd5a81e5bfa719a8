
/*
 * Three calibration readings, max, mid and min, plus a calibration call that returns a bool.
 */
namespace Torlafen.Print.Modules
{
    public interface ILoopSensor
    {
        int MaxLoopCalibration { get; }
        int MidLoopCalibration { get; }
        int MinLoopCalibration { get; }

        bool CalibrateLoop();
    }
}
