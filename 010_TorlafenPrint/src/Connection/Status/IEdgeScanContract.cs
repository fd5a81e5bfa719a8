/*
 * Reads edge-scan sensor and setting bytes from a status and builds commands that enable
 * horizontal scanning or set its skip count. The enabled flag is passed as a byte, not a bool.
 */
namespace Torlafen.Print.Connection.Status
{
    public interface IEdgeScanContract<TStatus, TCommand>
    {
        //EdgeScan
        byte GetAASensorCalibration(TStatus status);
        byte GetAASensorValue(TStatus status);
        byte GetScanEnabled(TStatus status);
        byte GetScanSkipCount(TStatus status);

        TCommand HorizontalScanEnabled(byte enabled);
        TCommand HorizontalScanSkipCount(byte count);
    }
}
