namespace Torlafen.Print
{
    public interface ICatalystSettings : IAmbientTemperature
    {
        IPrinterProperty<LengthResolution<byte, Count10>> CarrierCuttingSpeed { get; }

        IPrinterProperty<bool> EnableUniDirectionalPrinting { get; }

        /// <summary>
        /// Enables or disables all print quality checks if false.
        /// </summary>
        bool HasPrintQualityWarnings { get; }

        /// <summary>
        /// Sums the OnTime based off of the current temperature reading.
        /// </summary>
        IPrinterProperty<byte> LaserBiDiOffset { get; }

        /// <summary>
        /// Used for laser calibration on the printer.
        /// </summary>
        IPrinterProperty<byte> LaserCalibrationCurrentTarget { get; }

        /// <summary>
        /// Interrogates the printer to determine how many laser diodes should be on.
        /// </summary>
        IPrinterProperty<byte> LaserCountUsed { get; }

        /// <summary>
        /// Lazy loads the current laser diode assignments.
        /// </summary>
        IPrinterProperty<LaserAssignments> LaserDiodeAssignments { get; }

        /// <summary>
        /// Lazy loads laser alignment values automatically.
        /// </summary>
        IPrinterProperty<LaserAlignmentValue> LaserDotAlignment { get; }

        /// <summary>
        /// Lazy loads all laser on time values dynamically and cached.
        /// </summary>
        IPrinterProperty<LaserOnTimeValues> LaserOnTime { get; }

        /// <summary>
        /// Lazy loads laser on time adjustments dynamically and caches.
        /// </summary>
        IPrinterProperty<LaserAdjustmentValues> LaserOnTimeAdjustments { get; }

        /// <summary>
        /// Sets the Laser onTime power setting for the Catalyst printer.
        /// </summary>
        IPrinterProperty<byte> LaserPower { get; }
        
        /// <summary>
        /// Determines how many lasers the model has so the printed data is in sync.
        /// </summary>
        LaserCount ModelLaserCount { get; }
    }
}
