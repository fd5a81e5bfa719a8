/*
 * Serves LX600 cartridge and temperature readings and sets the dye and pigment low ink thresholds.
 * Every reading goes through GetStatus, which returns the device interface's cached status, so
 * values are as fresh as that cache. Setting a threshold sends a system page command and blocks
 * until the send completes. The decoded value is recorded in DyeLowValue or PigmentLowValue only
 * when the send reports success.
 */
using Torlafen.Print.Modules;
using Torlafen.Print.Printers;
using Torlafen.Print.PrinterDefinitions.LX600;

namespace Torlafen.Print
{
    public class LX600Settings : IInkLowValues, IInkCartridge, IAmbientTemperature, IPrinterProperties
    {
        internal LX600Settings(LX600 printer) => Printer = printer;

        private LX600 Printer { get; }

        /// <summary>
        /// Reaches the interface through the printer on each call, so it sees whatever the printer
        /// currently holds.
        /// </summary>
        private LX600Status GetStatus() => Printer.DeviceInterface.GetCachedStatus();

        public byte AmbientTemperature => GetStatus().AmbientTemp;

        public InkCartridgeState Cartridge
        {
            get
            {
                var status = GetStatus();
                return InkCartridgeState.FromStatusValues(
                    (LogicalCartridgeID)status.CartridgeType,
                    false,
                    status.CyanMonoSpits,
                    status.MagentaSpits,
                    status.YellowSpits,
                    4);
            }
        }

        /// <summary>
        /// Builds the cartridge state twice, reading the status each time. A null state reports
        /// Normal.
        /// </summary>
        public InkStates InkState => Cartridge == null ? InkStates.Normal : Cartridge.GetInkState();

        public int NumCartridgeChanges => GetStatus().CartridgeChanges;

        /// <summary>
        /// Stays 0 until a successful SetDyeLowValue call; it is never read back from the device.
        /// </summary>
        public long DyeLowValue { get; private set; }

        public long PigmentLowValue { get; private set; }

        public bool SetDyeLowValue(InkLowValue dyeLowValue)
        {
            // Blocks the caller through .Result. If the send returns false, the stored value is
            // left unchanged and false is returned.
            if (Printer.DeviceInterface.SafeSendByteCommandAsync(
                LX600ByteCommand.SystemPageBuilder().Build((byte)SystemPageCommand.SetDyeLowThreshold, dyeLowValue.Encoded)).Result)
            {
                DyeLowValue = dyeLowValue.Decoded;
                return true;
            }

            return false;
        }

        public bool SetPigmentLowValue(InkLowValue pigmentLowValue)
        {
            if (Printer.DeviceInterface.SafeSendByteCommandAsync(
                LX600ByteCommand.SystemPageBuilder().Build((byte)SystemPageCommand.SetPigmentLowThreshold, pigmentLowValue.Encoded)).Result)
            {
                PigmentLowValue = pigmentLowValue.Decoded;
                return true;
            }

            return false;
        }
    }
}
