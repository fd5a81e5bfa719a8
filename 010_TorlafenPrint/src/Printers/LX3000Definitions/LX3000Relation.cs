/*
 * Builds the LX3000 system page settings. Each method pairs a reader that pulls one value out of
 * an LX3000Status with a writer that turns a new value into a system page command. The writer
 * passes the setting's number (the SP prefix) and the raw value. Values wrapped in
 * LengthResolution or TimeResolution are sent as their raw Count, not converted into any unit.
 * Through SP38 the numbers step by two after each ushort setting and by one after each byte or
 * sbyte setting; for example, SP17 (ushort) is followed by SP19. Each call returns a new relation
 * or command.
 */
using System;
using Torlafen.Print.PrinterDefinitions.LX3000;

namespace Torlafen.Print.Printers.LX3000Definitions
{
    public static class LX3000Relation
    {
        /// <summary>
        /// The reader wraps the raw ushort in ProductionDistance, which derives from
        /// LengthResolution&lt;ushort, Count1200&gt; and so fits the declared type; the writer
        /// sends the ushort Count as setting 1.
        /// </summary>
        public static LX3000Relation<LengthResolution<ushort, Count1200>> SP01_FactoryTopOfFormDistance()
        {
            return new LX3000Relation<LengthResolution<ushort, Count1200>>(
                name: "Factory Top of Form Distance",
                statusValue: s => new ProductionDistance(s.FactoryTopOfFormDistance),
                getMutatorCommand: dpi => LX3000ByteCommand.SystemPageBuilder().Build(1, dpi.Count));
        }
        /// <summary>
        /// Works like SP01 but reads FactoryHorizontalDistance and writes setting 3, two numbers on
        /// because the value is a ushort.
        /// </summary>
        public static LX3000Relation<LengthResolution<ushort, Count1200>> SP03_FactoryHorizontalDistance()
        {
            return new LX3000Relation<LengthResolution<ushort, Count1200>>(
                name: "Factory Horizontal Distance",
                statusValue: s => new ProductionDistance(s.FactoryHorizontalDistance),
                getMutatorCommand: dpi => LX3000ByteCommand.SystemPageBuilder().Build(3, dpi.Count));
        }
        /// <summary>
        /// Works like SP01 but reads FactoryPresentDistance and writes setting 5.
        /// </summary>
        public static LX3000Relation<LengthResolution<ushort, Count1200>> SP05_FactoryPresentDistance()
        {
            return new LX3000Relation<LengthResolution<ushort, Count1200>>(
                name: "Factory Present Distance",
                statusValue: s => new ProductionDistance(s.FactoryPresentDistance),
                getMutatorCommand: dpi => LX3000ByteCommand.SystemPageBuilder().Build(5, dpi.Count));
        }
        /// <summary>
        /// Works like SP01 but reads FactoryCutterDistance and writes setting 7.
        /// </summary>
        public static LX3000Relation<LengthResolution<ushort, Count1200>> SP07_FactoryCutterDistance()
        {
            return new LX3000Relation<LengthResolution<ushort, Count1200>>(
                name: "Factory Cutter Distance",
                statusValue: s => new ProductionDistance(s.FactoryCutterDistance),
                getMutatorCommand: dpi => LX3000ByteCommand.SystemPageBuilder().Build(7, dpi.Count));
        }
        /// <summary>
        /// Unlike SP01-SP07, this wraps the raw ushort directly in LengthResolution at Count600
        /// instead of ProductionDistance.
        /// </summary>
        public static LX3000Relation<LengthResolution<ushort, Count600>> SP09_PenChangePosition()
        {
            return new LX3000Relation<LengthResolution<ushort, Count600>>(
                name: "Pen Change Position",
                statusValue: s => new LengthResolution<ushort, Count600>(s.PenChangePosition),
                getMutatorCommand: dpi => LX3000ByteCommand.SystemPageBuilder().Build(9, dpi.Count));
        }
        /// <summary>
        /// Reads the status field HorizontalScanStartOffset, so the status name differs from this
        /// method's name; it writes a ushort count as setting 11.
        /// </summary>
        public static LX3000Relation<LengthResolution<ushort, Count600>> SP11_HorizontalEdgeScanOffset()
        {
            return new LX3000Relation<LengthResolution<ushort, Count600>>(
                name: "Horizontal Edge Scan Offset",
                statusValue: s => new LengthResolution<ushort, Count600>(s.HorizontalScanStartOffset),
                getMutatorCommand: dpi => LX3000ByteCommand.SystemPageBuilder().Build(11, dpi.Count));
        }
        /// <summary>
        /// SP13-SP16 are signed one-byte offsets at Count300, which is why their numbers run 13,
        /// 14, 15, 16 without gaps.
        /// </summary>
        public static LX3000Relation<LengthResolution<sbyte, Count300>> SP13_UserTopOfFormOffset()
        {
            return new LX3000Relation<LengthResolution<sbyte, Count300>>(
                name: "User Top of Form Offset",
                statusValue: s => new LengthResolution<sbyte, Count300>(s.UserTopOfFormOffset),
                getMutatorCommand: dpi => LX3000ByteCommand.SystemPageBuilder().Build(13, dpi.Count));
        }
        public static LX3000Relation<LengthResolution<sbyte, Count300>> SP14_UserHorizontalOffset()
        {
            return new LX3000Relation<LengthResolution<sbyte, Count300>>(
                name: "User Horizontal Offset",
                statusValue: s => new LengthResolution<sbyte, Count300>(s.UserHorizontalOffset),
                getMutatorCommand: dpi => LX3000ByteCommand.SystemPageBuilder().Build(14, dpi.Count));
        }
        public static LX3000Relation<LengthResolution<sbyte, Count300>> SP15_UserPresentOffset()
        {
            return new LX3000Relation<LengthResolution<sbyte, Count300>>(
                name: "User Present Offset",
                statusValue: s => new LengthResolution<sbyte, Count300>(s.UserPresentOffset),
                getMutatorCommand: dpi => LX3000ByteCommand.SystemPageBuilder().Build(15, dpi.Count));
        }
        public static LX3000Relation<LengthResolution<sbyte, Count300>> SP16_UserCutterOffset()
        {
            return new LX3000Relation<LengthResolution<sbyte, Count300>>(
                name: "User Cutter Offset",
                statusValue: s => new LengthResolution<sbyte, Count300>(s.UserCutterOffset),
                getMutatorCommand: dpi => LX3000ByteCommand.SystemPageBuilder().Build(16, dpi.Count));
        }
        /// <summary>
        /// The timer is a ushort at Count1 resolution, so the next setting number is 19.
        /// </summary>
        public static LX3000Relation<TimeResolution<ushort, Count1>> SP17_PenCapTimer()
        {
            return new LX3000Relation<TimeResolution<ushort, Count1>>(
                name: "Pen Cap Timer",
                statusValue: s => new TimeResolution<ushort, Count1>(s.CapTimer),
                getMutatorCommand: time => LX3000ByteCommand.SystemPageBuilder().Build(17, time.Count));
        }
        /// <summary>
        /// The delay is stored as one byte at Count10 resolution, and the raw byte is sent
        /// unchanged.
        /// </summary>
        public static LX3000Relation<TimeResolution<byte, Count10>> SP19_PresentTimer()
        {
            return new LX3000Relation<TimeResolution<byte, Count10>>(
                name: "Present Time",
                statusValue: s => new TimeResolution<byte, Count10>(s.PresentDelay),
                getMutatorCommand: time => LX3000ByteCommand.SystemPageBuilder().Build(19, time.Count));
        }
        /// <summary>
        /// A one-byte time at Count2 resolution; the status field is PenIdleTime.
        /// </summary>
        public static LX3000Relation<TimeResolution<byte, Count2>> SP20_PenIdleMaintenanceTime()
        {
            return new LX3000Relation<TimeResolution<byte, Count2>>(
                name: "Pen Idle Maintenance Timer",
                statusValue: s => new TimeResolution<byte, Count2>(s.PenIdleTime),
                getMutatorCommand: time => LX3000ByteCommand.SystemPageBuilder().Build(20, time.Count));
        }
        /// <summary>
        /// SP21-SP23 hold speed limits as one-byte LengthResolution values at Count10, read from
        /// FeedSpeed, PrintSpeed and ReverseFeedSpeed.
        /// </summary>
        public static LX3000Relation<LengthResolution<byte, Count10>> SP21_FeedForwardSpeedLimit()
        {
            return new LX3000Relation<LengthResolution<byte, Count10>>(
                name: "Feed Forward Speed Limit",
                statusValue: s => new LengthResolution<byte, Count10>(s.FeedSpeed),
                getMutatorCommand: dpi => LX3000ByteCommand.SystemPageBuilder().Build(21, dpi.Count));
        }
        /// <summary>
        /// Same shape as SP21, using PrintSpeed and setting 22.
        /// </summary>
        public static LX3000Relation<LengthResolution<byte, Count10>> SP22_FeedPrintSpeedLimit()
        {
            return new LX3000Relation<LengthResolution<byte, Count10>>(
                name: "Feed Print Speed Limit",
                statusValue: s => new LengthResolution<byte, Count10>(s.PrintSpeed),
                getMutatorCommand: dpi => LX3000ByteCommand.SystemPageBuilder().Build(22, dpi.Count));
        }
        /// <summary>
        /// Same shape as SP21, using ReverseFeedSpeed and setting 23.
        /// </summary>
        public static LX3000Relation<LengthResolution<byte, Count10>> SP23_FeedReverseSpeedLimit()
        {
            return new LX3000Relation<LengthResolution<byte, Count10>>(
                name: "Feed Reverse Speed Limit",
                statusValue: s => new LengthResolution<byte, Count10>(s.ReverseFeedSpeed),
                getMutatorCommand: dpi => LX3000ByteCommand.SystemPageBuilder().Build(23, dpi.Count));
        }
        /// <summary>
        /// The reader casts the raw status value to the AllowedCartridgeID enum and the writer
        /// casts it back to ushort, so the enum's numeric value goes out unchanged; the next number
        /// is 26.
        /// </summary>
        public static LX3000Relation<AllowedCartridgeID> SP24_AllowedCartridgeOemID()
        {
            return new LX3000Relation<AllowedCartridgeID>(
                name: "Allowed Cartridge OEM ID",
                statusValue: s => (AllowedCartridgeID)s.AllowedCartridgeOemID,
                getMutatorCommand: value => LX3000ByteCommand.SystemPageBuilder().Build(24, (ushort)value));
        }
        /// <summary>
        /// The count is a plain byte passed through both ways without a wrapper.
        /// </summary>
        public static LX3000Relation<byte> SP26_PresentCount()
        {
            return new LX3000Relation<byte>(
                name: "Number of Labels for Present On Count",
                statusValue: s => s.PresentCount,
                getMutatorCommand: value => LX3000ByteCommand.SystemPageBuilder().Build(26, value));
        }
        /// <summary>
        /// The reader takes SystemMode as stored, and the writer sends the enum's value cast to one
        /// byte.
        /// </summary>
        public static LX3000Relation<SystemMode> SP27_SystemModeControl()
        {
            return new LX3000Relation<SystemMode>(
                name: "System Mode Control",
                statusValue: s => s.SystemMode,
                getMutatorCommand: value => LX3000ByteCommand.SystemPageBuilder().Build(27, (byte)value));
        }
        /// <summary>
        /// A plain byte read from CutMarginForOverbleed and sent unchanged as setting 28.
        /// </summary>
        public static LX3000Relation<byte> SP28_OverbleedCutterMargin()
        {
            return new LX3000Relation<byte>(
                name: "Cutter Margin for Overbleed Cutting",
                statusValue: s => s.CutMarginForOverbleed,
                getMutatorCommand: value => LX3000ByteCommand.SystemPageBuilder().Build(28, value));
        }
        public static LX3000Relation<byte> SP29_EdgeScanSkipCount()
        {
            return new LX3000Relation<byte>(
                name: "Horizontal Edge Scan Skip Count",
                statusValue: s => s.HorizontalEdgeScanSkipCount,
                getMutatorCommand: value => LX3000ByteCommand.SystemPageBuilder().Build(29, value));
        }
        /// <summary>
        /// A one-byte length at Count2 resolution, read from MaxTofSearchDistance.
        /// </summary>
        public static LX3000Relation<LengthResolution<byte, Count2>> SP30_MaximumLabelSearchLength()
        {
            return new LX3000Relation<LengthResolution<byte, Count2>>(
                name: "Maximum Label Length for TOF Search",
                statusValue: s => new LengthResolution<byte, Count2>(s.MaxTofSearchDistance),
                getMutatorCommand: value => LX3000ByteCommand.SystemPageBuilder().Build(30, value.Count));
        }
        /// <summary>
        /// A plain byte read from NumberLabelsPerWipe and sent as setting 31.
        /// </summary>
        public static LX3000Relation<byte> SP31_PenWipeCount()
        {
            return new LX3000Relation<byte>(
                name: "Number of Labels per Pen Wipe",
                statusValue: s => s.NumberLabelsPerWipe,
                getMutatorCommand: value => LX3000ByteCommand.SystemPageBuilder().Build(31, value));
        }
        /// <summary>
        /// The writer casts StockPresentModes to a byte, so only enum values that fit in one byte
        /// survive unchanged.
        /// </summary>
        public static LX3000Relation<StockPresentModes> SP32_PresentMode()
        {
            return new LX3000Relation<StockPresentModes>(
                name: "Present Mode",
                statusValue: s => s.PresentMode,
                getMutatorCommand: value => LX3000ByteCommand.SystemPageBuilder().Build(32, (byte)value));
        }
        /// <summary>
        /// The writer casts TopOfFormSensorModes to one byte for setting 33.
        /// </summary>
        public static LX3000Relation<TopOfFormSensorModes> SP33_TopOfFormMode()
        {
            return new LX3000Relation<TopOfFormSensorModes>(
                name: "Top of Form Sensor Mode",
                statusValue: s => s.TopOfFormSensorMode,
                getMutatorCommand: value => LX3000ByteCommand.SystemPageBuilder().Build(33, (byte)value));
        }
        /// <summary>
        /// Only a raw 1 reads as true, so a stored 2 reads as false; the writer sends 1 or 0.
        /// </summary>
        public static LX3000Relation<bool> SP34_EdgeScanEnabled()
        {
            return new LX3000Relation<bool>(
                name: "Horizontal Edge Scan Enable",
                statusValue: s => s.HorizontalScanEnable == 1,
                getMutatorCommand: value => LX3000ByteCommand.SystemPageBuilder().Build(34, (byte)(value ? 1 : 0)));
        }
        public static LX3000Relation<byte> SP35_FanOnTime()
        {
            return new LX3000Relation<byte>(
                name: "Fan On Time",
                statusValue: s => s.FanOnTime,
                getMutatorCommand: value => LX3000ByteCommand.SystemPageBuilder().Build(35, value));
        }
        /// <summary>
        /// A signed correction byte passed through unchanged in both directions.
        /// </summary>
        public static LX3000Relation<sbyte> SP36_PrintFeedRateAdjustment()
        {
            return new LX3000Relation<sbyte>(
                name: "Print Feed Rate Adjustment",
                statusValue: s => s.PrintFeedSystemCorrection,
                getMutatorCommand: value => LX3000ByteCommand.SystemPageBuilder().Build(36, value));
        }
        /// <summary>
        /// The raw byte is wrapped in TimeResolution at Count100, and its Count is what gets sent
        /// as setting 37.
        /// </summary>
        public static LX3000Relation<TimeResolution<byte, Count100>> SP37_PaperOutCheckDistance()
        {
            return new LX3000Relation<TimeResolution<byte, Count100>>(
                name: "Paper Out Check Distance",
                statusValue: s => new TimeResolution<byte, Count100>(s.PaperOutCheckDistance),
                getMutatorCommand: value => LX3000ByteCommand.SystemPageBuilder().Build(37, value.Count));
        }
        /// <summary>
        /// A signed byte read from PrintLengthVerticalCorrection and sent as setting 38.
        /// </summary>
        public static LX3000Relation<sbyte> SP38_PageLengthVerticalAdjustment()
        {
            return new LX3000Relation<sbyte>(
                name: "Page Length Vertical Feed Adjustment",
                statusValue: s => s.PrintLengthVerticalCorrection,
                getMutatorCommand: value => LX3000ByteCommand.SystemPageBuilder().Build(38, value));
        }
        /// <summary>
        /// SP39-SP42 return a finished command rather than a relation, so they have no status
        /// reader; the caller supplies the raw byte for settings 39 to 42.
        /// </summary>
        public static LX3000ByteCommand SP39_InkLowLevel0(byte value)
        {
            return LX3000ByteCommand.SystemPageBuilder().Build(39, value);
        }
        /// <summary>
        /// Writes the caller's byte as setting 40.
        /// </summary>
        public static LX3000ByteCommand SP40_InkLowLevel1(byte value)
        {
            return LX3000ByteCommand.SystemPageBuilder().Build(40, value);
        }
        /// <summary>
        /// Writes the caller's byte as setting 41.
        /// </summary>
        public static LX3000ByteCommand SP41_InkLowLevel2(byte value)
        {
            return LX3000ByteCommand.SystemPageBuilder().Build(41, value);
        }
        /// <summary>
        /// Writes the caller's byte as setting 42.
        /// </summary>
        public static LX3000ByteCommand SP42_InkLowLevel3(byte value)
        {
            return LX3000ByteCommand.SystemPageBuilder().Build(42, value);
        }
        /// <summary>
        /// The reader builds the address from the three status octets through
        /// MacAddress.TorlafenMac. The writer uses the ST07 store command instead of the system
        /// page builder. Only Octet4 to Octet6 are passed to that command.
        /// </summary>
        internal static LX3000Relation<MacAddress> MacAddressSetting()
        {
            return new LX3000Relation<MacAddress>(
                name: "MAC Address",
                statusValue: status => MacAddress.TorlafenMac(status.MacOctet4, status.MacOctet5, status.MacOctet6),
                getMutatorCommand: mac => LX3000ByteCommand.NewST07_StoreNewMacAddress(
                    octet4: mac.Octet4,
                    octet5: mac.Octet5,
                    octet6: mac.Octet6));
        }
    }
}
