/*
 * A read-only contract in which each method returns one byte from a status, ten in all. Five are
 * for the supply sensor and five for the takeup sensor: the LED calibration plus the high and low
 * count and value. It has no command builders, so these readings cannot be changed through it.
 */
namespace Torlafen.Print.Modules.OldRibbonDrive
{
    /// <summary>
    /// API contract
    /// </summary>
    public interface IOldRibbonDriveContract<TStatus>
    {
        byte GetRibbonSupplyLedCalibration(TStatus status);
        byte GetRibbonSupplySensorHighCount(TStatus status);
        byte GetRibbonSupplySensorHighValue(TStatus status);
        byte GetRibbonSupplySensorLowCount(TStatus status);
        byte GetRibbonSupplySensorLowValue(TStatus status);
        byte GetRibbonTakeupLedCalibration(TStatus status);
        byte GetRibbonTakeupSensorHighCount(TStatus status);
        byte GetRibbonTakeupSensorHighValue(TStatus status);
        byte GetRibbonTakeupSensorLowCount(TStatus status);
        byte GetRibbonTakeupSensorLowValue(TStatus status);
    }
}
