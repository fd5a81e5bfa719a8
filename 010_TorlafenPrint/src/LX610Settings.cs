using System;
using Torlafen.Common;
using Torlafen.Common.Logging;
using Torlafen.Print.Modules;
using Torlafen.Print.PrinterDefinitions.LX610;
using Torlafen.Print.Printers;
using static Torlafen.Print.Utilities.FlagUtilities;
using Torlafen.Common.Functional;
using Optional;

namespace Torlafen.Print
{
    /// <summary>
    /// DSL for properly setting and verifying printer settings
    /// </summary>
    public class LX610Settings : CachedStateModule<LX610Status, LX610ByteCommand>, IInkCartridge, IInkLowValues, IStopPrintOnInkLow, IPrinterProperties, IAmbientTemperature
    {
        #region Constructors

        /// <summary>
        /// PrinterSettings Constructor
        /// </summary>
        /// <exception cref="ArgumentNullException">printer parameter cannot be null.</exception>
        public LX610Settings(IManagedInterface<LX610Status, LX610ByteCommand> printer, ITrace trace)
            : base(printer, trace)
        {
        }

        #endregion

        /// <inheritdoc />
        public IPrinterProperty<bool> PresentPastTearBeforeEveryCut =>
            new FlagProperty<LX610Status, LX610ByteCommand, bool>(
                "Present Before Cut",
                Printer,
                status => status.SystemMode.HasFlag(SystemModeFlagsLX610.PresentBeforeEveryCut),
                (status, value) =>
                {
                    var systemMode = (byte)status.SystemMode;

                    //A value of 16 (hex 0x10) ‘tears’ the label after every job.
                    //This forces the printer to feed any printed label
                    //it might be holding in the liner path
                    //(due to Operate Feed Mode or the End Of Job Tear command being set)
                    //to the tear position before the next job starts.
                    //Thus all non-tear modes except ‘Continuous Mode’ will now operate in a friendly way.

                    var flag = (byte)16;
                    return LX610ByteCommand.SP27_SystemModeControl(SetFlag(systemMode, flag, value));
                },
                Trace);

        public InkCartridgeState Cartridge
        {
            get
            {
                var status = this.GetStatus();
                return InkCartridgeState.FromStatusValues(
                    (LogicalCartridgeID)status.CartridgeType, false,
                        status.CyanMonoSpits, status.MagentaSpits, status.YellowSpits, 4);
            }
        }
        public InkStates InkState => Cartridge == null ? InkStates.Normal : Cartridge.GetInkState();
        public int NumCartridgeChanges => this.GetStatus().CartridgeChanges;

        /// <inheritdoc />
        public long DyeLowValue { get; private set; }

        /// <inheritdoc />
        public long PigmentLowValue { get; private set; }

        /// <inheritdoc />
        public bool SetDyeLowValue(InkLowValue dyeLowValue)
        {
            var cmd = LX610ByteCommand.SP39_InkLowLevel0(dyeLowValue.Encoded);
            if (Printer.SafeSendByteCommandAsync(cmd).Result)
            {
                DyeLowValue = dyeLowValue.Decoded;
                return true;
            }

            return false;
        }

        /// <inheritdoc />
        public bool SetPigmentLowValue(InkLowValue pigmentLowValue)
        {
            var cmd = LX610ByteCommand.SP41_InkLowLevel1(pigmentLowValue.Encoded);
            if (Printer.SafeSendByteCommandAsync(cmd).Result)
            {
                PigmentLowValue = pigmentLowValue.Decoded;
                return true;
            }

            return false;
        }

        public byte AmbientTemperature => GetStatus().AmbientTemp;

        /// <inheritdoc />
        public IPrinterProperty<bool> StopPrintOnInkLowEnabled =>
            new FlagProperty<LX610Status, LX610ByteCommand, bool>(
                "Stop Print on Ink Low",
                Printer,
                status => status.SystemMode.HasFlag(SystemModeFlagsLX610.StopPrintOnInkLowError),
                (status, value) => LX610ByteCommand.SP27_SystemModeControl(
                    (byte)status.SystemMode.SetByteEnumFlag(
                        SystemModeFlagsLX610.StopPrintOnInkLowError, value)),
                Trace);
    }
}
