/*
 * Exposes ribbon supply and take-up sensor readings as read-only byte properties: high and low
 * values, their counts and LED calibration. Each getter fetches the current status and hands it to
 * the matching contract method, so nothing is stored here and each read reflects the status at
 * that moment. The contract decides where in the status each byte lives.
 */
using Torlafen.Common.Logging;
using Torlafen.Print.Printers;
using Torlafen.Print.PrinterDefinitions;

namespace Torlafen.Print.Modules.OldRibbonDrive
{
    public class OldRibbonDriveProperties<TStatus, TCommand>
            : CachedStateModule<TStatus, TCommand>
            , IOldRibbonDriveModule
        where TStatus : struct
        where TCommand : IPrinterCommand
    {
        public OldRibbonDriveProperties(IOldRibbonDriveContract<TStatus> contract, IManagedInterface<TStatus, TCommand> printer, ITrace trace)
            : base(printer, trace)
        {
            // Only the contract is stored here; the base constructor keeps the printer and trace.
            // Every property dereferences the contract.
            this.Contract = contract;
        }

        public IOldRibbonDriveContract<TStatus> Contract { get; }

        public byte RibbonSupplySensorHighCount => this.Contract.GetRibbonSupplySensorHighCount(this.GetStatus());
        public byte RibbonSupplySensorHighValue => this.Contract.GetRibbonSupplySensorHighValue(this.GetStatus());
        /// <summary>
        /// The LED calibration getters call contract methods named without "Sensor". Supply maps to
        /// supply and take-up maps to take-up.
        /// </summary>
        public byte RibbonSupplySensorLedCalibration => this.Contract.GetRibbonSupplyLedCalibration(this.GetStatus());
        public byte RibbonSupplySensorLowCount => this.Contract.GetRibbonSupplySensorLowCount(this.GetStatus());
        public byte RibbonSupplySensorLowValue => this.Contract.GetRibbonSupplySensorLowValue(this.GetStatus());
        public byte RibbonTakeupSensorHighCount => this.Contract.GetRibbonTakeupSensorHighCount(this.GetStatus());
        public byte RibbonTakeupSensorHighValue => this.Contract.GetRibbonTakeupSensorHighValue(this.GetStatus());
        public byte RibbonTakeupSensorLedCalibration => this.Contract.GetRibbonTakeupLedCalibration(this.GetStatus());
        public byte RibbonTakeupSensorLowCount => this.Contract.GetRibbonTakeupSensorLowCount(this.GetStatus());
        public byte RibbonTakeupSensorLowValue => this.Contract.GetRibbonTakeupSensorLowValue(this.GetStatus());
    }
}
