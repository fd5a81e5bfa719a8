using Torlafen.Print.Connection;

namespace Torlafen.Print.Modules.OldRibbonDrive
{
    /// <summary>
    /// Functions that use status and sent commands to implement ribbon drive operations.
    /// </summary>
    public interface IOldRibbonDriveModule
    {
        byte RibbonSupplySensorHighCount { get; }
        byte RibbonSupplySensorHighValue { get; }
        byte RibbonSupplySensorLedCalibration { get; }
        byte RibbonSupplySensorLowCount { get; }
        byte RibbonSupplySensorLowValue { get; }
        byte RibbonTakeupSensorHighCount { get; }
        byte RibbonTakeupSensorHighValue { get; }
        byte RibbonTakeupSensorLedCalibration { get; }
        byte RibbonTakeupSensorLowCount { get; }
        byte RibbonTakeupSensorLowValue { get; }
    }
}
