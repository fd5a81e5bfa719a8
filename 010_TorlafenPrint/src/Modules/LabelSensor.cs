/*
 * Reads top-of-form sensor calibration and high and low thresholds from the status through the
 * label-feed contract. The sensor mode is exposed as a property that reads from the status and
 * writes by sending the contract's set command.
 */
using Torlafen.Common.Logging;
using Torlafen.Print.PrinterDefinitions;
using Torlafen.Print.Printers;

namespace Torlafen.Print.Modules
{

    public class LabelSensor<TStatus, TCommand> : CachedStateModule<TStatus, TCommand>, ILabelSensor
        where TStatus : struct
        where TCommand : IPrinterCommand
    {
        public LabelSensor(ILabelFeedStatus<TStatus, TCommand> status, IManagedInterface<TStatus, TCommand> printer, ITrace trace)
            : base(printer, trace)
        {
            Contract = status;
        }

        private ILabelFeedStatus<TStatus, TCommand> Contract { get; }

        /// <summary>
        /// Each getter calls GetStatus separately, so reading the high and low thresholds one after
        /// another may use two different snapshots.
        /// </summary>
        public int TofSensorCalibration => Contract.TOFSensorCalibration(GetStatus());

        public int TopOfFormSensorHigh => Contract.TopOfFormSensorHigh(GetStatus());

        public int TopOfFormSensorLow => Contract.TopOfFormSensorLow(GetStatus());

        public IPrinterProperty<TopOfFormSensorModes> TopOfFormSensorMode => CreateProperty(
                "Top of Form Sensor Mode",
                status => Contract.TOFSensorMode(status),
                value => Contract.SetTopOfFormCommand(value));
    }
}
