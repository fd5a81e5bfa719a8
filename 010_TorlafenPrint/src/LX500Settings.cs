/*
 * Exposes LX500 settings and readings through several interfaces. Readings such as temperature,
 * spit counts and sensor values are taken from the status returned by the inherited GetStatus on
 * every access. Edge scan enablement is kept in an INI file rather than on the device. Skip count
 * and feed behavior are written with byte commands, and the last value is held in a private
 * StateCache. Each property getter returns a new wrapper object, but the wrappers share the same
 * cache fields, so a value tracked through one access is seen by the next.
 */
using System;
using Torlafen.Print.Cache;
using Torlafen.Print.Modules;
using Torlafen.Print.Printers;
using Torlafen.Print.PrinterDefinitions.LX500;
using Torlafen.Print.Registration;
using Torlafen.Common.Logging;

namespace Torlafen.Print
{
    public class LX500Settings : CachedStateModule<LX500Status, LX500ByteCommand>, IInkCartridge, IEdgeScan, IFeedBehaviorSettings, IAmbientTemperature, IPrinterProperties
    {
        /// <summary>
        /// Only the printer's DeviceInterface goes to the base, so the printer must have set it
        /// before calling this.
        /// </summary>
        public LX500Settings(LX500Printer printer, ITrace trace)
            : base(printer.DeviceInterface, trace)
        { }

        /// <summary>
        /// These caches are created once per settings instance and reused by every wrapper the
        /// getters build.
        /// </summary>
        private StateCache<byte> EdgeScanState { get; } = new StateCache<byte>(true);

        private StateCache<FirstTimeFeedStyle> FeedBehaviorState { get; } = new StateCache<FirstTimeFeedStyle>(true);

        public byte AmbientTemperature => GetStatus().AmbientTemp;

        public InkCartridgeState Cartridge
        {
            get
            {
                var status = GetStatus();
                return InkCartridgeState.FromStatusValues(
                    (LogicalCartridgeID)status.LogIDCart1,
                    false,
                    status.CyanMonoSpits,
                    status.MagentaSpits,
                    status.YellowSpits,
                    1);
            }
        }

        /// <summary>
        /// Reads Cartridge twice, so the status is fetched twice. A null cartridge state reports
        /// Normal rather than throwing.
        /// </summary>
        public InkStates InkState => Cartridge == null ? InkStates.Normal : Cartridge.GetInkState();

        public int NumCartridgeChanges => GetStatus().CartridgeChanges;

        public int AutoAlignmentSensorCalibration => GetStatus().AASensorCal;

        public int AutoAlignmentSensorValue => GetStatus().AASensorValue;

        /// <summary>
        /// The INI value "1" or "2" reads as true, and any other string, including a missing one,
        /// reads as false. Writing stores "1" for true and "0" for false, so a stored "2" becomes
        /// "1" after a round trip.
        /// </summary>
        public IPrinterProperty<bool> EdgeScanEnabled => new InterpretedProperty<string, bool>(
            new IniProperty(
                "Edge Scan Enabled",
                TorlafenDrivers.Instance.LX500.GetIniPath(),
                "settings",
                "HorizontalScan",
                Trace),
                stringValue => stringValue == "1" || stringValue == "2",
                value => value ? "1" : "0");

        public IPrinterProperty<byte> EdgeScanSkipCount =>
            new LocallyTrackedProperty<LX500Status, LX500ByteCommand, byte>(
                "Edge Scan Skip Count", EdgeScanState, Printer,
                value => LX500ByteCommand.CExt6D_SetScanLabelCount(0, value),
                Trace);

        /// <summary>
        /// Convert.ToBoolean on the masked model number is true for any nonzero result. For
        /// example, model 0x81 gives 0x80, which is true, so the getter throws. For other models,
        /// CutFirstLabel sends 1 and any other style sends 0.
        /// </summary>
        public IPrinterProperty<FirstTimeFeedStyle> FeedBehavior =>
            Convert.ToBoolean(GetStatus().ModelNumber & 0x80) ?
            throw new InvalidOperationException("RX500, despite what the command doc says, does not have this setting...") :
            new LocallyTrackedProperty<LX500Status, LX500ByteCommand, FirstTimeFeedStyle>(
                "Feed Behavior", FeedBehaviorState, Printer,
                value => LX500ByteCommand.SP32_DisableEnableNewTofSystem(Convert.ToByte(value == FirstTimeFeedStyle.CutFirstLabel)),
                Trace);
    }
}
