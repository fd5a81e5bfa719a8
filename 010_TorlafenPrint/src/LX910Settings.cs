/*
 * Reads cartridge, ink and temperature values for an LX910 from the status returned by GetStatus,
 * and sends the two ink-low threshold commands through Printer. The LX910 constructor creates one
 * instance and exposes it under three interfaces. DyeLowValue and PigmentLowValue hold only what
 * was last sent successfully through this object, not values read back from the printer.
 */
using System;
using Torlafen.Common;
using Torlafen.Common.Logging;
using Torlafen.Print.Modules;
using Torlafen.Print.PrinterDefinitions.LX910;
using Torlafen.Print.Printers;
using Optional;

namespace Torlafen.Print
{
    /// <summary>
    /// DSL for properly setting and verifying printer settings
    /// </summary>
    public class LX910Settings : CachedStateModule<LX910Status, LX910ByteCommand>, IInkLowValues, IInkCartridge, IAmbientTemperature, IPrinterProperties
    {
        #region Constructors

        /// <summary>
        /// PrinterSettings Constructor
        /// </summary>
        /// <exception cref="ArgumentNullException">printer parameter cannot be null.</exception>
        internal LX910Settings(LX910 printer, ITrace trace) : base(printer.DeviceInterface, trace)
        {
        }

        #endregion

        public byte AmbientTemperature => GetStatus().AmbientTemp;

        /// <summary>
        /// Builds a new cartridge state from the current status on every read, casting the raw
        /// cartridge type to LogicalCartridgeID.
        /// </summary>
        public InkCartridgeState Cartridge
        {
            get
            {
                var status = GetStatus();
                return InkCartridgeState.FromStatusValues((LogicalCartridgeID)status.CartridgeType, false,
                    status.CyanMonoSpits, status.MagentaSpits, status.YellowSpits, 4);
            }
        }

        /// <summary>
        /// Falls back to Normal when Cartridge is null.
        /// </summary>
        public InkStates InkState => Cartridge?.GetInkState() ?? InkStates.Normal;
        public int NumCartridgeChanges => GetStatus().CartridgeChanges;

        /// <inheritdoc />
        public long DyeLowValue { get; private set; }

        /// <inheritdoc />
        public long PigmentLowValue { get; private set; }

        /// <inheritdoc />
        public bool SetDyeLowValue(InkLowValue dyeLowValue)
        {
            // Sends the encoded form but stores the decoded form, so DyeLowValue is kept in
            // decoded units.
            var cmd = LX910ByteCommand.SP39_InkLowLevel0(dyeLowValue.Encoded);
            // Blocks the caller until the send finishes; DyeLowValue changes only when the send
            // reports true, and otherwise keeps its previous value, which is zero before any
            // success.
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
            // Same flow as SetDyeLowValue, using the second ink-low command and updating
            // PigmentLowValue only on success.
            var cmd = LX910ByteCommand.SP41_InkLowLevel1(pigmentLowValue.Encoded);
            if (Printer.SafeSendByteCommandAsync(cmd).Result)
            {
                PigmentLowValue = pigmentLowValue.Decoded;
                return true;
            }

            return false;
        }
    }
}
