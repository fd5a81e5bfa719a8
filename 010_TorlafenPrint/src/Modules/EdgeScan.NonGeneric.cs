using Torlafen.Print.Connection;
using Torlafen.Print.Connection.Status;

namespace Torlafen.Print.Modules
{
    /// <summary>
    /// Models the details of the printer's edge scan alignment capabilities.
    /// </summary>
    public class EdgeScan
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="EdgeScan"/> class.
        /// </summary>
        /// <param name="status">The status.</param>
        /// <param name="commands">The feature's printer commands.</param>
        /// <param name="connection">The printer connection.</param>
        internal EdgeScan(IEdgeScanStatus status, IEdgeScanCommands commands, ISendCommands connection)
        {
            Status = status;
            Commands = commands;
            Connection = connection;
        }

        /// <summary>
        /// Gets the commands.
        /// </summary>
        private IEdgeScanCommands Commands { get; }

        /// <summary>
        /// Gets the connection.
        /// </summary>
        private ISendCommands Connection { get; }

        /// <summary>
        /// Gets the status.
        /// </summary>
        private IEdgeScanStatus Status { get; }

        /// <summary>
        /// Gets the Auto Alignment sensor calibration.
        /// </summary>
        public int AutoAlignmentSensorCalibration => Status.AASensorCalibration;

        /// <summary>
        /// Gets the Auto Alignment sensor value.
        /// </summary>
        public int AutoAlignmentSensorValue => Status.AASensorValue;

        /// <summary>
        /// Gets a value indicating whether [edge scan enabled].
        /// </summary>
        public bool EdgeScanEnabled => Status.ScanEnabled;

        /// <summary>
        /// Gets the edge scan skip count.
        /// </summary>
        public int EdgeScanSkipCount => Status.ScanSkipCount;

        /// <summary>
        /// Sets the edge scan enabled.
        /// </summary>
        /// <param name="enabled">if set to <c>true</c> [enabled].</param>
        /// <returns><c>true</c> if the packet was sent, <c>false</c> otherwise.</returns>
        public bool SetEdgeScanEnabled(bool enabled)
        {
            return Connection.SendCommand(Commands.HorizontalScanEnabled(enabled));
        }

        /// <summary>
        /// Sets the edge scan skip count.
        /// </summary>
        /// <param name="skipCount">The skip count.</param>
        /// <returns><c>true</c> if the packet was sent, <c>false</c> otherwise.</returns>
        public bool SetEdgeScanSkipCount(int skipCount)
        {
            return Connection.SendCommand(Commands.HorizontalScanSkipCount(skipCount));
        }
    }
}
