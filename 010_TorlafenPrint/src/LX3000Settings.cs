/*
 * Extends the LX3000 with loop-sensor, production-test, ink-bottle and temperature features, all
 * built on the owning LX3000 instance. Reads go through GetStatus to the device interface's cached
 * status on every access, so values are as fresh as that cache. Writes send byte commands with
 * SafeSendByteCommandAsync and block on Result, returning its bool. DisableUnwinder and
 * StopPrintOnInkLowEnabled build a new FlagProperty on every access, reading a SystemMode flag and
 * writing the whole SP27 mode byte. Production tests start a carrier or feed test, then copy the
 * shared test fields from status into the matching properties.
 */
using Optional;
using Torlafen.Print.Modules;
using Torlafen.Print.PrinterDefinitions;
using Torlafen.Print.PrinterDefinitions.LX3000;
using Torlafen.Print.Printers;
using Torlafen.Print.Utilities;
using System;

namespace Torlafen.Print
{
    /// <summary>
    /// Definition of extended printer settings/functions for the LX3000 class.
    /// </summary>
    public class LX3000Settings : ILoopSensor, IProductionTests, IInkBottleCartridge, IStopPrintOnInkLow, IPrinterProperties, IAmbientTemperature
    {
        /// <summary>
        /// Internal, so only code in this assembly can create settings for an LX3000. Every member
        /// depends on the instance's DeviceInterface, and some also use its Trace and CoreFirmware.
        /// </summary>
        internal LX3000Settings(LX3000 instance) {
            Instance = instance;
        }
        /// <summary>
        /// No status is stored here; each property reads the cache again through GetStatus.
        /// </summary>
        private LX3000 Instance { get; }
        /// <inheritdoc />
        public LX3000Status GetStatus() => Instance.DeviceInterface.GetCachedStatus();
        /// <inheritdoc />
        public byte AmbientTemperature => GetStatus().AmbientTemperature;
        /// <summary>
        /// Enables or disables the unwinder (if connected) to operate rolled stock media during print operation.
        /// </summary>
        public IPrinterProperty<bool> DisableUnwinder => new FlagProperty<LX3000Status, LX3000ByteCommand, bool>(
            "Disable Unwinder",
            Instance.DeviceInterface,
            status => status.SystemMode.HasFlag(SystemMode.DisableUnwinder),
            (status, value) => LX3000ByteCommand.SP27_SystemModeControl(
                (byte)status.SystemMode.SetByteEnumFlag(SystemMode.DisableUnwinder, value)),
            Instance.Trace)
            .WithMinimumVersion(() => Instance.CoreFirmware.FirmwareVersion.Version, new Version(1, 14));

        /// <inheritdoc />
        public IPrinterProperty<bool> StopPrintOnInkLowEnabled => new FlagProperty<LX3000Status, LX3000ByteCommand, bool>(
            "Stop Print on Ink Low",
            Instance.DeviceInterface,
            status => status.SystemMode.HasFlag(SystemMode.StopPrintOnInkLow),
            (status, value) => LX3000ByteCommand.SP27_SystemModeControl(
                FlagUtilities.SetFlag((byte)status.SystemMode, (byte)SystemMode.StopPrintOnInkLow, value)),
            Instance.Trace);

        /// <inheritdoc />
        public int MaxLoopCalibration => GetStatus().MaxLoopCalibration;
        /// <inheritdoc />
        public int MidLoopCalibration => GetStatus().MidLoopCalibration;
        /// <inheritdoc />
        public int MinLoopCalibration => GetStatus().MinLoopCalibration;
        /// <inheritdoc />
        public bool CalibrateLoop() => Instance.DeviceInterface.SafeSendByteCommandAsync(LX3000ByteCommand.C27_ForceLoopCalibration()).Result;
        
        /// <inheritdoc />
        public int CarrierAverageSpeed { get; set; }
        /// <inheritdoc />
        public int CarrierNominalPWM { get; set; }
        /// <inheritdoc />
        public int CarrierVariationPWM { get; set; }
        /// <inheritdoc />

        public int FeedAverageSpeed { get; set; }
        /// <inheritdoc />
        public int FeedNominalPWM { get; set; }
        /// <inheritdoc />
        public int FeedVariationPWM { get; set; }

        /// <inheritdoc />
        public void CopyCarrierResults()
        {
            // Takes one status snapshot so the three carrier values come from the same record. The
            // properties keep these values after the status changes.
            var status = GetStatus();
            CarrierAverageSpeed = status.TestSpeedAverage;
            CarrierNominalPWM = status.TestPulseWidthModulationNominal;
            CarrierVariationPWM = status.TestPulseWidthModulationChange;
        }
        /// <inheritdoc />
        public void CopyFeedResults()
        {
            // Reads the same test fields as CopyCarrierResults. Each copy must therefore run while
            // the status still holds that test's results, or one test's numbers land in the
            // other's properties.
            var status = GetStatus();
            FeedAverageSpeed = status.TestSpeedAverage;
            FeedNominalPWM = status.TestPulseWidthModulationNominal;
            FeedVariationPWM = status.TestPulseWidthModulationChange;
        }
        /// <inheritdoc />
        public bool ResetTotalPrints() => Instance.DeviceInterface.SafeSendByteCommandAsync(LX3000ByteCommand.C14_ClearPrintAndPenChangeCounts()).Result;
        /// <inheritdoc />
        public bool StartCarrierTest() => Instance.DeviceInterface.SafeSendByteCommandAsync(LX3000ByteCommand.C29_CarrierMotorTestFunction()).Result;
        /// <inheritdoc />
        public bool StartFeedTest() => Instance.DeviceInterface.SafeSendByteCommandAsync(LX3000ByteCommand.C30_FeedMechanismTestFunction()).Result;
        /// <inheritdoc />
        public SimpleCartridgeState CartridgeState => SimpleCartridgeState.FromStatus((LogicalCartridgeID)GetStatus().CartridgeType);
        /// <inheritdoc />
        public InkBottleInfo CyanBottle
        {
            get
            {
                // One snapshot supplies this bottle's fields. MaxSpitsInfo calls GetStatus again,
                // so that part can come from a later cached record.
                var status = GetStatus();
                // A tank id of zero means no bottle, and the getter returns null;
                // IsEveryBottlePresent relies on this. The spit count is multiplied by 16L in long
                // arithmetic, so 1000 becomes 16000 without int overflow. A bottle counts as first
                // when the tank change count is zero.
                if (status.CyanTankId == 0) { return null; }
                else
                    return new(
                    tagnumber: status.CyanTankTagNumber, tankID: status.CyanTankId,
                    gasGauge: status.CyanTankGasGauge, accumulatedSpits: status.CyanAccumulatedSpits * 16L,
                    isFirstBottle: status.CyanTankChanges == 0, errorCount: status.CyanGeneralErrorCount,
                    maxSpitsInfo: MaxSpitsInfo);
            }

        }
        /// <inheritdoc />
        public byte CyanChangesForPrinthead => GetStatus().CyanTankChangesForPen;
        /// <inheritdoc />
        public bool IsEveryBottlePresent => CyanBottle is not null && MagentaBottle is not null && YellowBottle is not null;
        /// <inheritdoc />
        public InkBottleInfo MagentaBottle
        {
            // Follows the same steps as the cyan bottle, using the magenta fields.
            get
            {
                // Uses a single snapshot so the magenta values agree with each other.
                var status = GetStatus();
                // A zero magenta tank id returns null, marking the bottle as absent.
                if (status.MagentaTankId == 0) { return null; }
                else
                    return new(
                    tagnumber: status.MagentaTankTagNumber, tankID: status.MagentaTankId,
                    gasGauge: status.MagentaTankGasGauge, accumulatedSpits: status.MagentaAccumulatedSpits * 16L,
                    isFirstBottle: status.MagentaTankChanges == 0, errorCount: status.MagentaGeneralErrorCount,
                    maxSpitsInfo: MaxSpitsInfo);
            }
        }
        /// <inheritdoc />
        public byte MagentaChangesForPrinthead => GetStatus().MagentaTankChangesForPen;
        /// <inheritdoc />
        public InkBottleInfo YellowBottle { 
            // Follows the same steps as the cyan bottle, using the yellow fields.
            get
            {
                // Uses a single snapshot so the yellow values agree with each other.
                var status = GetStatus();
                // A zero yellow tank id returns null. A bottle that is present scales its spits by
                // 16 in long arithmetic.
                if (status.YellowTankId == 0) { return null; }
                else
                    return new(
                    tagnumber: status.YellowTankTagNumber, tankID: status.YellowTankId,
                    gasGauge: status.YellowTankGasGauge, accumulatedSpits: status.YellowAccumulatedSpits * 16L,
                    isFirstBottle: status.YellowTankChanges == 0, errorCount: status.YellowGeneralErrorCount,
                    maxSpitsInfo: MaxSpitsInfo);
            }
        }
        /// <inheritdoc />
        public byte YellowChangesForPrinthead => GetStatus().YellowTankChangesForPen;

        /// <summary>
        /// Shared by all three bottles, since the per-gauge-bit and full-tank values are not per
        /// color.
        /// </summary>
        private BottleMaxSpitsInfo MaxSpitsInfo
        {
            get
            {
                // Built fresh on every access from the current cached status.
                var status = GetStatus();
                // Pairs spits per gas-gauge bit with the number of bits at a full tank.
                return new(
                    spitsPerBitCount: status.SpitsPerGasGaugeBit,
                    bitsAtFull: status.GasGaugeBitsPerFullTank);
            }
        }
    }
}
