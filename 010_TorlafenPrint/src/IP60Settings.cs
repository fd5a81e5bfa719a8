/*
 * Exposes IP60 status fields and low-ink thresholds by reading the owning printer's cached status
 * on each property get and by sending system page commands for threshold changes. Getters hold no
 * state of their own; only the two low-ink values are stored here, and they change only after the
 * send of the matching command reports success.
 */
namespace Torlafen.Print
{
    using Modules;
    using Printers;
    using PrinterDefinitions.IP60;
    using Printers.IP60Definitions;
    using DeviceInterface;

    /// <summary>
    /// Definition of known settings for the IP60 printer.
    /// </summary>
    public class IP60Settings : IInkCartridge, IInkLowValues, IAmbientTemperature, IPrinterProperties
    {
        internal IP60Settings(IP60 printer)
        {
            Printer = printer;
        }

        private IP60 Printer { get; }

        /// <summary>
        /// Called afresh by each getter, so reading several properties in a row can combine values
        /// from different status snapshots.
        /// </summary>
        private IP60Status GetStatus()
        {
            return Printer.DeviceInterface.GetCachedStatus();
        }

        #region IAmbiantTemperature
        /// <include file='IP60_xmldoc.xml' path='IP60/Properties/Property[@name="AmbientTemperature"]/*'/>
        public byte AmbientTemperature
        {
            get { return GetStatus().AmbientTemp; }
        }
        #endregion

        #region IInkCartridge
        /// <include file='IP60_xmldoc.xml' path='IP60/Properties/Property[@name="Cartridge"]/*'/>
        public InkCartridgeState Cartridge
        {
            get
            {
                // Read once so the cartridge ID and the three spit counts all come from the same
                // snapshot.
                var status = GetStatus();
                return InkCartridgeState.FromStatusValues((LogicalCartridgeID)status.LogIDCart1, false, status.CyanMonoSpits, status.MagentaSpits, status.YellowSpits, 4);
            }
        }

        /// <include file='IP60_xmldoc.xml' path='IP60/Properties/Property[@name="InkState"]/*'/>
        public InkStates InkState
        {
            // If Cartridge yields null, the ink state is reported as Normal.
            get { return Cartridge?.GetInkState() ?? InkStates.Normal; }
        }

        /// <include file='IP60_xmldoc.xml' path='IP60/Properties/Property[@name="NumCartridgeChanges"]/*'/>
        public int NumCartridgeChanges
        {
            get { return GetStatus().CartridgeChanges; }
        }
        #endregion

        #region IInkLowValues
        /// <include file='IP60_xmldoc.xml' path='IP60/Properties/Property[@name="DyeLowValue"]/*'/>
        public long DyeLowValue { get; private set; }

        /// <include file='IP60_xmldoc.xml' path='IP60/Properties/Property[@name="PigmentLowValue"]/*'/>
        public long PigmentLowValue { get; private set; }

        /// <include file='IP60_xmldoc.xml' path='IP60/Properties/Property[@name="SetDyeLowValue"]/*'/>
        public bool SetDyeLowValue(InkLowValue dyeLowValue)
        {
            var cmd = IP60ByteCommand.SystemPageBuilder().Build((byte)SystemPageFormat.InkLowLevel0, dyeLowValue.Encoded);
            // Result blocks the caller until the send finishes; on failure DyeLowValue keeps its
            // previous value, which stays 0 until a first successful set, since only this class
            // can assign it and it is never read from the status.
            if (Printer.DeviceInterface.SafeSendByteCommandAsync(cmd).Result)
            {
                DyeLowValue = dyeLowValue.Decoded;
                return true;
            }

            return false;
        }

        /// <include file='IP60_xmldoc.xml' path='IP60/Properties/Property[@name="SetPigmentLowValue"]/*'/>
        public bool SetPigmentLowValue(InkLowValue pigmentLowValue)
        {
            var cmd = IP60ByteCommand.SystemPageBuilder().Build((byte)SystemPageFormat.InkLowLevel1, pigmentLowValue.Encoded);
            // Same pattern as the dye setter: the stored PigmentLowValue is the decoded form and
            // changes only when the send reports success.
            if (Printer.DeviceInterface.SafeSendByteCommandAsync(cmd).Result)
            {
                PigmentLowValue = pigmentLowValue.Decoded;
                return true;
            }

            return false;
        }
        #endregion
    }
}
