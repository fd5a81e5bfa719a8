/*
 * Exposes ribbon and printhead state read from status through a contract: cover flag, ribbon type,
 * remaining panels and percent, serial, LED, thermistor and voltage readings, and adjustable heat
 * and offset settings. Reset, lifter toggle and ribbon calibration are sent as byte commands
 * through SafeSendByteCommandAsync. Smart card memory is read separately from a flash page and
 * parsed. LED calibration values keep their last copied value until CopyCalibrationResults runs
 * again. RibbonTypeExtensions supply the per-type capacity and overage used by the remaining-count
 * math.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Threading.Tasks;
using Torlafen.Common.Logging;
using Torlafen.Print.Connection;
using Torlafen.Print.Modules.Cover;
using Torlafen.Print.PrinterDefinitions;
using Torlafen.Print.Printers;
using Torlafen.Print.Utilities;

namespace Torlafen.Print.Modules.Ribbon
{
    public class RibbonModule<TStatus, TByteCommand>
              : CachedStateModule<TStatus, TByteCommand>
              , IRibbonModule
            where TStatus : struct
            where TByteCommand : PrinterDefinitions.IPrinterCommand
    {
        public RibbonModule(
            IRibbonContract<TStatus, TByteCommand>  contract,
            IArbitraryFlashPage                     flashPage,
            IManagedInterface<TStatus, TByteCommand>  printer,
            ITrace                                  trace)
            : base(printer, trace)
        {
            this.Contract        = contract;
            this.FlashPage       = flashPage;
        }

        public IRibbonContract<TStatus, TByteCommand> Contract { get; }
        private IArbitraryFlashPage FlashPage { get; }

        public SPCoverFlag CoverFlag
        {
            get
            {
                // Only 'C' and 'O' are recognised. Any other character from the contract becomes
                // Unknown.
                switch (this.Contract.GetCoverOpenFlag(this.GetStatus()))
                {
                    case 'C':
                        return SPCoverFlag.Closed;

                    case 'O':
                        return SPCoverFlag.Open;

                    default:
                        return SPCoverFlag.Unknown;
                }
            }
        }
        public IPrinterProperty<ushort> HeadResistance     => this.CreateProperty("Head Resistance",      this.Contract.GetHeadResistance,     this.Contract.SetHeadResistance);
        public IPrinterProperty<sbyte>  HorizontalOffset   => this.CreateProperty("Horizontal Offset",   this.Contract.GetHorizontalOffset,   this.Contract.SetHorizontalOffset);
        public IPrinterProperty<byte>   OverallBlackPrintHeat => this.CreateProperty("Overall Black Print Heat", this.Contract.GetBlackHeatLevel,    this.Contract.SetBlackHeatLevel);
        public IPrinterProperty<byte>   OverallColorPrintHeat => this.CreateProperty("Overall Color Print Heat", this.Contract.GetColorHeatLevel,    this.Contract.SetColorHeatLevel);

        /// <summary>
        /// The double cast avoids integer division: 2500 remaining of a Mono capacity of 5000 gives
        /// 50. Convert.ToInt32 rounds to nearest with ties to even, so 12.5 becomes 12.
        /// </summary>
        public int RibbonPercentRemaining => Convert.ToInt32(
            (double) this.RibbonRemaining / this.RibbonType.GetCapacity() * 100);

        /// <summary>
        /// Subtracts the per-type overage from the reported panel count and clamps at zero. For
        /// example, 1020 panels with a colour overage of 30 gives 990, and 10 panels gives 0.
        /// </summary>
        public int RibbonRemaining
            => Math.Max(0, this.Contract.GetRibbonPanels(this.GetStatus()) - this.RibbonType.GetDefaultOverage(this.Contract.BlackRibbonOverage, this.Contract.ColorRibbonOverage));

        /// <summary>
        /// The contract's value is cast straight to the enum. Any value other than Mono takes the
        /// non-Mono branch in the extensions below.
        /// </summary>
        public RibbonModels RibbonType => (RibbonModels)this.Contract.GetRibbonType(this.GetStatus());

        public SmartCardSerial SerialNumber =>
            SmartCardSerial.Parse(this.Contract.GetRibbonSerial(this.GetStatus()));

        public IPrinterProperty<sbyte> TopOfFormOffset       => this.CreateProperty("Top of Form Offset", this.Contract.GetTopOfFormOffset, this.Contract.SetTopOfFormOffset);

        public async Task<SmartCardMemoryData> GetFlashChipInfoAsync()
        {
            try
            {
                var chipBlock = await this.FlashPage.GetFlashPageAsync(65, false).ConfigureAwait(false);
                // A missing page and a caught exception both return null. Callers cannot tell them
                // apart, though exceptions are logged as handled.
                if (chipBlock == null)
                {
                    return null;
                }

                var bytes   = chipBlock.Bytes;
                // The page bytes are mapped onto the SmartCardMemoryBytes layout before parsing.
                var indexed = ByteUtilities.BytesToManagedObject<SmartCardMemoryBytes>(bytes);
                return SmartCardMemoryData.Parse(indexed);
            }
            catch (Exception ex)
            {
                this.Trace.Error(ExceptionMessage.Handled(ex, "Exception encountered reading smart card memory bytes"));
                return null;
            }
        }

        public Task<bool> ResetCalviTiasync() => this
           .Printer
           .SafeSendByteCommandAsync(this.Contract.DoResetPrinterCommand());

        public Task<bool> TogglePrintheadLifterAsync()
        {
            this.Trace.Info("Toggling printhead lifter");
            return this.Printer.SafeSendByteCommandAsync(this.Contract.DoPrintheadLifterToggle());
        }

        public byte BlueLedPwm => this.Contract.GetBluePwm(this.GetStatus());
        public byte BlueLedSensorValue => this.Contract.GetBlueSensorValue(this.GetStatus());
        /// <summary>
        /// These hold the values copied by CopyCalibrationResults. They start at 0 and do not
        /// follow later status updates.
        /// </summary>
        public byte Led1Calibration { get; private set; }
        public byte Led2Calibration { get; private set; }
        public byte YellowLedPwm => this.Contract.GetYellowPwm(this.GetStatus());
        public byte YellowLedSensorValue => this.Contract.GetYellowSensorValue(this.GetStatus());

        /// <summary>
        /// Snapshots the two LED calibration bytes into the properties above, each with its own
        /// GetStatus call.
        /// </summary>
        public void CopyCalibrationResults()
        {
            this.Led1Calibration = this.Contract.GetLed1Calibration(this.GetStatus());
            this.Led2Calibration = this.Contract.GetLed2Calibration(this.GetStatus());
        }

        public Task<bool> SendRibbonCalibrationAsync() => this
           .Printer
           .SafeSendByteCommandAsync(this.Contract.DoRibbonCalibrationCommand());

        public byte PrintHeadThermSensor => this.Contract.GetPrintheadThermSensorValue(this.GetStatus());
        public byte PrintHeadThermSensorHigh => this.Contract.GetPrintheadThermSensorHigh(this.GetStatus());
        public byte PrintHeadThermSensorLow => this.Contract.GetPrintheadThermSensorLow(this.GetStatus());
        public byte PrintHeadVoltage => this.Contract.GetPrintHeadVoltage(this.GetStatus());
        public byte PrintHeadVoltageHigh => this.Contract.GetPrintHeadVoltageHigh(this.GetStatus());
        public byte PrintHeadVoltageLow => this.Contract.GetPrintHeadVoltageLow(this.GetStatus());
    }

    public static class RibbonTypeExtensions
    {
        /// <summary>
        /// Mono gives 5000 and every other type gives 1000. The result is the denominator in
        /// RibbonPercentRemaining.
        /// </summary>
        public static int GetCapacity(this RibbonModels ribbonType) => ribbonType == RibbonModels.Mono ? 5000 : 1000;

        /// <summary>
        /// Picks the black overage for Mono and the colour overage for every other type. The caller
        /// passes both in from the contract.
        /// </summary>
        public static int GetDefaultOverage(this RibbonModels ribbonType, int blackOverage, int colorOverage)
            => ribbonType == RibbonModels.Mono ? blackOverage : colorOverage;
    }
}
