/*
 * Exposes J4000 printer settings and production-test results as module properties. Each value is
 * read from the status returned by the cached-state base class's GetStatus. Each write is an LX910
 * byte command sent through Printer.SafeSendByteCommandAsync, which blocks on the task's Result
 * and returns its boolean. The ink-low values and the test-result properties are the only values
 * the class stores itself.
 */
using System;
using System.Diagnostics.CodeAnalysis;

using Torlafen.Print.Connection.Status;
using Torlafen.Print.Modules;
using Torlafen.Print.OEM.J4000Definitions;
using Torlafen.Print.PrinterDefinitions.LX910;
using Torlafen.Print.Printers;
using Torlafen.Print.Utilities;

namespace Torlafen.Print.OEM
{
    // NOTE: Currently disallowing old J4000 exclusive extensions
    [SuppressMessage("StyleCop.CSharp.OrderingRules",
        "SA1201:FileMayOnlyContainASingleType",
        Justification = "Modules are interface implementations, and may go public, or otherwise change.")]
    public class J4000Settings :
        CachedStateModule<J4000Status, J4000ByteCommand>,
        IAmbientTemperature,
                IInkCartridge,
                IInkLowValues,
                ILoopSensor,
                IProductionTests,
                IStopPrintOnInkLow,
                IPrinterProperties
    {
        /// <summary>
        /// Reads status from the printer's device interface through the cached-state base class.
        /// </summary>
        internal J4000Settings(J4000 printer, Common.Logging.ITrace trace)
            : base(printer.DeviceInterface, trace)
        {
        }

        /// <summary>
        /// Takes the tag, remaining count and sensor mode from one status snapshot, so all three
        /// always agree.
        /// </summary>
        public SyranexMediaState MediaState
        {
            get
            {
                var status = GetStatus();
                var tag = status.MediaTagNumber;
                // Reverses the three remaining-value bytes and adds a zero top byte. On a
                // little-endian host, bytes {0x00, 0x01, 0x02} become 0x000102 = 258, and the
                // result always lies between 0 and 16,777,215.
                var unitsRaw = new byte[] { status.MediaRemainingValue[2], status.MediaRemainingValue[1], status.MediaRemainingValue[0], 0x00 };
                var units = BitConverter.ToInt32(unitsRaw, 0);
                var tofMode = status.TopOfFormSensorMode;
                // Tag 0 takes priority over the sensor mode: an empty tag always yields the base
                // state, even in continuous mode.
                if (tag == 0x00)
                {
                    // This is the empty case
                    return new SyranexMediaState(tag, units);
                }
                else if (tofMode == TopOfFormSensorModes.ContinuousMode)
                {
                    // Continuous top-of-form mode turns the count into a length state; every other
                    // mode gives a labels state.
                    return new LengthMediaState(tag, units);
                }
                else
                {
                    return new LabelsMediaState(tag, units);
                }
            }
        }

        // Edge Scan on LX910 is now implemented for premerger 2.0
        public bool EdgeScanEnabled => Convert.ToBoolean(GetStatus().HorizontalScanEnable);

        public int EdgeScanSkipCount => GetStatus().HorizontalEdgeScanSkipCount;

        /////////////////////////////////////////////////////////////////
        // IAACalibration
        /////////////////////////////////////////////////////////////////
        public int AutoAlignmentSensorCalibration => GetStatus().AutoAlignmentSensorCalibration;

        public int AutoAlignmentSensorValue => GetStatus().AutoAlignmentSensorValue;

        // NOTE - setters seem to be new to LX910 / J4000 2.0 as well, not in original J4000Settings
        public bool SetEdgeScanEnabled(bool enabled) => Printer.SafeSendByteCommandAsync(new J4000ByteCommand(LX910ByteCommand.SP34_HorizontalEdgeScanEnabled(Convert.ToByte(enabled)))).Result;

        /// <summary>
        /// Convert.ToByte throws OverflowException for counts below 0 or above 255, before anything
        /// is sent.
        /// </summary>
        public bool SetEdgeScanSkipCount(int skipCount) => Printer.SafeSendByteCommandAsync(new J4000ByteCommand(LX910ByteCommand.SP29_HorizontalEdgeScanSkipCount(Convert.ToByte(skipCount)))).Result;

        /////////////////////////////////////////////////////////////////
        // IInkCartridge
        /////////////////////////////////////////////////////////////////
        public InkCartridgeState Cartridge
        {
            get
            {
                var status = this.GetStatus();
                // Reads the status on every access, so each use of Cartridge builds a new state
                // object.
                return InkCartridgeState.FromStatusValues((LogicalCartridgeID)status.CartridgeType, false, status.CyanMonoSpits, status.MagentaSpits, status.YellowSpits, 4);
            }
        }

        /// <summary>
        /// Falls back to 0 when Cartridge is null; each read fetches the status again through
        /// Cartridge.
        /// </summary>
        public InkStates InkState => Cartridge?.GetInkState() ?? 0;

        public int NumCartridgeChanges => GetStatus().TotalColorPenChanges;

        /////////////////////////////////////////////////////////////////
        // IInkLowValues
        /////////////////////////////////////////////////////////////////
        public long DyeLowValue { get; private set; }

        /// <summary>
        /// Like DyeLowValue, this holds the decoded value of the last successful write, not a value
        /// read from the printer. It stays 0 until a write succeeds.
        /// </summary>
        public long PigmentLowValue { get; private set; }

        public bool SetDyeLowValue(InkLowValue dyeLowValue)
        {
            // The encoded form is sent, but the decoded form is stored, and only after the send
            // reports success; on false the previous value is kept.
            if (Printer.SafeSendByteCommandAsync(new J4000ByteCommand(LX910ByteCommand.SP39_InkLowLevel0(dyeLowValue.Encoded))).Result)
            {
                this.DyeLowValue = dyeLowValue.Decoded;
                return true;
            }
            return false;
        }

        public bool SetPigmentLowValue(InkLowValue pigmentLowValue)
        {
            if (Printer.SafeSendByteCommandAsync(new J4000ByteCommand(LX910ByteCommand.SP41_InkLowLevel1(pigmentLowValue.Encoded))).Result)
            {
                this.PigmentLowValue = pigmentLowValue.Decoded;
                return true;
            }
            return false;
        }

        public int MaxLoopCalibration => GetStatus().MaxLoopCalibration;

        public int MidLoopCalibration => GetStatus().MidLoopCalibration;

        public int MinLoopCalibration => GetStatus().MinLoopCalibration;

        /// <summary>
        /// Runs the loop calibration command.
        /// </summary>
        /// <returns>true if the command sends to the printer; false, otherwise.</returns>
        /// <exception cref="OperationCanceledException"> upon timeout or Connection closure.</exception>
        public bool CalibrateLoop() => Printer.SafeSendByteCommandAsync(new J4000ByteCommand(LX910ByteCommand.C27_ForceLoopCalibration())).Result;

        public int CarrierAverageSpeed { get; set; }

        public int CarrierNominalPWM { get; set; }

        public int CarrierVariationPWM { get; set; }

        public int FeedAverageSpeed { get; set; }

        public int FeedNominalPWM { get; set; }

        public int FeedVariationPWM { get; set; }

        /// <summary>
        /// Carrier and feed tests report through the same status fields. Copy each result after its
        /// own test and before starting the other, or the copy holds the other test's numbers.
        /// </summary>
        public void CopyCarrierResults()
        {
            var status = GetStatus();
            CarrierAverageSpeed = status.TestSpeedAverage;
            CarrierNominalPWM = status.TestPulseWidthModulationNominal;
            CarrierVariationPWM = status.TestPulseWidthModulationChange;
        }

        public void CopyFeedResults()
        {
            var status = GetStatus();
            FeedAverageSpeed = status.TestSpeedAverage;
            FeedNominalPWM = status.TestPulseWidthModulationNominal;
            FeedVariationPWM = status.TestPulseWidthModulationChange;
        }

        /// <summary>
        /// Uses a J4000 command factory directly instead of wrapping an LX910 command.
        /// </summary>
        public bool ResetTotalPrints() => Printer.SafeSendByteCommandAsync(J4000ByteCommand.C14_ClearPrintCounter()).Result;

        public bool StartCarrierTest() => Printer.SafeSendByteCommandAsync(new J4000ByteCommand(LX910ByteCommand.C29_CarrierMotorTestFunction())).Result;

        public bool StartFeedTest() => Printer.SafeSendByteCommandAsync(new J4000ByteCommand(LX910ByteCommand.C30_FeedMechanismTestFunction())).Result;

        public byte AmbientTemperature => GetStatus().AmbientTemp;

        /// <summary>
        /// Builds a new property object on each access. Its getter tests the halt-on-ink-low bit.
        /// Its setter rebuilds the SP27 mode byte from the given status with that bit set or
        /// cleared, so it shares SP27 with the alignment and old-style-feed settings.
        /// </summary>
        public IPrinterProperty<bool> StopPrintOnInkLowEnabled => new FlagProperty<J4000Status, J4000ByteCommand, bool>("Stop Print on Ink Low", Printer, s => (s.SystemMode & SystemModeFlagsLX910.HaltMachineAndFlashStatusOnInkLow) > 0, (s, v) => new J4000ByteCommand(LX910ByteCommand.SP27_SystemModeControl(FlagUtilities.SetFlag((byte)s.SystemMode, (byte)SystemModeFlagsLX910.HaltMachineAndFlashStatusOnInkLow, v))), this.Trace);
    }
}
