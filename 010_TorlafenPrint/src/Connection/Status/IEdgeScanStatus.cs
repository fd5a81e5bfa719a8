/*
 * Reports edge-scan sensor calibration and value bytes, whether scanning is enabled, and the scan
 * skip count.
 */
namespace Torlafen.Print.Connection.Status
{
	internal interface IEdgeScanStatus
	{
		// Edge Scanner Related
		byte AASensorCalibration { get; }
		byte AASensorValue { get; }
		bool ScanEnabled { get; }
		int ScanSkipCount { get; }
	}
}
