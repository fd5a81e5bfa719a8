/*
 * Exposes tunable Catalyst settings as property objects. Each one reads a value out of a device
 * status record and turns a new value into one or more byte commands. Most are built with the base
 * class's CreateProperty, while flag and multi-command values use FlagProperty and
 * CompoundProperty bound to the same Printer. Every property is expression-bodied, so each access
 * builds a new property object rather than returning a stored one. A few members are plain reads
 * of status fields with no setter.
 */
using Torlafen.Print.Connection;
using Torlafen.Print.Modules;
using Torlafen.Print.PrinterDefinitions.Catalyst;
using Torlafen.Print.Printers;
using Torlafen.Print.Utilities;
using System.Collections.Generic;
using System.Linq;
using UnitsNet;

namespace Torlafen.Print
{
    public class CatalystSettings : CachedStateModule<CatalystStatus, CatalystByteCommand>, ICatalystSettings
    {
        /// <summary>
        /// Takes the printer's DeviceInterface for the base class, so the printer must assign that
        /// interface before building this object.
        /// </summary>
        internal CatalystSettings(Catalyst printer, Common.Logging.ITrace trace) : base(printer.DeviceInterface, trace) {}

        /// <summary>
        /// The getter wraps the raw status byte and the setter sends only its Count. Validation
        /// accepts 10 to 100 inclusive, so 10 and 100 pass while 9 or 101 are rejected.
        /// </summary>
        public IPrinterProperty<LengthResolution<byte, Count10>> CarrierCuttingSpeed => CreateProperty(
            name: "Carrier Cutting Speed",
            getValue: status => new LengthResolution<byte, Count10>(status.CutterCarrierSpeed),
            setValue: length => CatalystByteCommand.SP43_CarrierCuttingSpeed(length.Count)
            ).WithValidation(value => value.Count >= 10 && value.Count <= 100);

        public IPrinterProperty<bool> EnableUniDirectionalPrinting => new FlagProperty<CatalystStatus, CatalystByteCommand, bool>(
            name: "Do Uni-directional Printing",
            printer: Printer,
            getValue: status => status.SystemMode.HasFlag(SystemModeFlags_Catalyst.DoUniDirectionalPrinting),
            getCommand: (status, value) =>
            {
                var newMode = (byte)status.SystemMode.SetByteEnumFlag(SystemModeFlags_Catalyst.DoUniDirectionalPrinting, value);
                return CatalystByteCommand.SP23_SystemModeControl(newMode);
            },
            trace: Trace
            );

        /// <summary>
        /// Reads the cached status, unlike the GetStatus reads below. Convert.ToBoolean turns any
        /// nonzero number into true and zero into false.
        /// </summary>
        public bool HasPrintQualityWarnings => System.Convert.ToBoolean(Printer.GetCachedStatus().PrintQualityWarnings);

        public IPrinterProperty<byte> LaserBiDiOffset => CreateProperty(
            name: "Laser Bi-Di Offset",
            getValue: status => status.LaserBidiAlignment,
            setValue: value => CatalystByteCommand.SP26_LaserBiDiOffset(value)
            );

        public IPrinterProperty<byte> LaserCalibrationCurrentTarget => CreateProperty(
            name: "Laser Calibration Current Target",
            getValue: status => status.LaserCalibrationCurrent,
            setValue: value => CatalystByteCommand.SP66_TargetCurrentForLaserCalibration(value)
            );

        public IPrinterProperty<byte> LaserCountUsed => CreateProperty(
            name: "Laser Count Used",
            getValue: status => status.NumberOfLasersUsed,
            setValue: value => CatalystByteCommand.SP65_LaserCountOverride(value)
            );

        /// <summary>
        /// Decodes one value from both bank status fields. Writing sends two commands, bank A
        /// before bank B.
        /// </summary>
        public IPrinterProperty<LaserAssignments> LaserDiodeAssignments => new CompoundProperty<CatalystStatus, CatalystByteCommand, LaserAssignments>(
            name: "Laser Assignments Bank A and B",
            printer: Printer,
            getValue: status => LaserAssignments.Decode(status.LaserBankAAssignments, status.LaserBankBAssignments),
            getCommands: value => new List<CatalystByteCommand>() {
                 CatalystByteCommand.SP61_LaserBankAAssignments(value.BankAEncoded),
                 CatalystByteCommand.SP63_LaserBankBAssignments(value.BankBEncoded),
            },
            Trace
            );

        /// <summary>
        /// Only element 0 of the status array is read, and writing sends a single byte.
        /// </summary>
        public IPrinterProperty<LaserAlignmentValue> LaserDotAlignment => CreateProperty(
            name: "Laser Dot Alignment",
            getValue: status => LaserAlignmentValue.FromByte(status.LaserDotAlignment[0]),
            setValue: dot => CatalystByteCommand.SP51_LaserDotDelayTiming(dot.ByteValue)
            );


        public IPrinterProperty<LaserOnTimeValues> LaserOnTime => CreateProperty(
            name: "Laser On Time",
            getValue: status => new LaserOnTimeValues(status.LaserOnTime),
            setValue: b => CatalystByteCommand.SP59_LaserOnTime(b.Encoded)
            );

        /// <summary>
        /// Derived from the status model number, so it has no setter.
        /// </summary>
        public LaserCount ModelLaserCount => LaserCount.FromModelNumber(GetStatus().ModelNumber);

        /// <summary>
        /// Sends the encoded array two entries per command across four commands, using indices 0–1,
        /// 2–3, 4–5 and 6–7. The array therefore needs at least eight entries, and a shorter one
        /// throws when the commands are built.
        /// </summary>
        public IPrinterProperty<LaserAdjustmentValues> LaserOnTimeAdjustments => new CompoundProperty<CatalystStatus, CatalystByteCommand, LaserAdjustmentValues>(
            name: "Laser On Time Adjustments",
            printer: Printer,
            getValue: status => LaserAdjustmentValues.GetLaserAdjustmentValues(status.LaserOnTimeAdjusters),
            getCommands: value => new[] {
                 CatalystByteCommand.SP67_LaserOnTimeAdjustment(value.EncodedAdjustmentArray[0], value.EncodedAdjustmentArray[1]),
                 CatalystByteCommand.SP69_LaserOnTimeAdjustment(value.EncodedAdjustmentArray[2], value.EncodedAdjustmentArray[3]),
                 CatalystByteCommand.SP71_LaserOnTimeAdjustment(value.EncodedAdjustmentArray[4], value.EncodedAdjustmentArray[5]),
                 CatalystByteCommand.SP73_LaserOnTimeAdjustment(value.EncodedAdjustmentArray[6], value.EncodedAdjustmentArray[7])
            },
            Trace
            );

        public IPrinterProperty<byte> LaserPower => CreateProperty(
            name: "Laser Power",
            getValue: s => s.LaserPower,
            setValue: b => CatalystByteCommand.SP60_LaserPower(b)
            );

        /// <summary>
        /// A plain status read with no command to change it.
        /// </summary>
        public byte AmbientTemperature => GetStatus().AmbientTemp;
    }
}
