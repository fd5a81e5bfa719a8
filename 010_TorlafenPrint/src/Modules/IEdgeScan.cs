namespace Torlafen.Print.Modules
{
    public interface IEdgeScan
    {
        /// <summary>
        /// Gets the calibration value maintained by printer  when Auto-Alignment Sensor is adjusted.
        /// </summary>
        int AutoAlignmentSensorCalibration { get; }
        /// <summary>
        /// Gets the current value sensed by Auto-Align sensor
        /// </summary>
        int AutoAlignmentSensorValue { get; }
        /// <summary>
        /// Gets/Sets the flag which scans for edge of the page to align the content on label
        /// </summary>
        IPrinterProperty<bool> EdgeScanEnabled { get; }
        /// <summary>
        /// Gets/Sets the Length/Via value according to factory defaults, which extends the print length if required for aligning the content
        /// to the edge of the page
        /// </summary>
        IPrinterProperty<byte> EdgeScanSkipCount { get; }

    }
}
