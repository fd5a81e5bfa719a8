/*
 * Reads max, mid and min loop calibration values from the status through the loop-sensor contract,
 * and starts a loop calibration by sending the contract's calibration command.
 */
using Torlafen.Common.Logging;
using Torlafen.Print.Connection.Status;
using Torlafen.Print.PrinterDefinitions;
using Torlafen.Print.Printers;
using Torlafen.Print.Utilities;

namespace Torlafen.Print.Modules
{
    public class LoopSensor<TStatus, TCommand> : CachedStateModule<TStatus, TCommand>, ILoopSensor
        where TStatus : struct
        where TCommand : IPrinterCommand
    {
        /// <summary>
        /// The constructor is internal, so only code in this assembly creates the module.
        /// </summary>
        internal LoopSensor(ILoopSensorStatus<TStatus, TCommand> status, IManagedInterface<TStatus, TCommand> printer, ITrace trace)
            : base(printer, trace)
        {
            Contract = status;
        }

        private ILoopSensorStatus<TStatus, TCommand> Contract { get; }

        public int MaxLoopCalibration => Contract.MaxLoopCalibration(GetStatus());

        public int MidLoopCalibration => Contract.MidLoopCalibration(GetStatus());

        public int MinLoopCalibration => Contract.MinLoopCalibration(GetStatus());

        /// <summary>
        /// Blocks the calling thread on Result until the send finishes, then returns its bool.
        /// </summary>
        public bool CalibrateLoop()
        {
            return Printer.SafeSendByteCommandAsync(Contract.LoopCalibrationCommand()).Result;
        }
    }
}
