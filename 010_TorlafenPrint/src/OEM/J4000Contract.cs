using System;
using System.ComponentModel.Design.Serialization;
using System.Linq;

using Optional;

using Torlafen.Print.Connection.Status;
using Torlafen.Print.Modules;
using Torlafen.Print.Modules.Errors;
using Torlafen.Print.OEM.J4000Definitions;
using Torlafen.Print.PrinterDefinitions;
using Torlafen.Print.PrinterDefinitions.LX910;
using Torlafen.Print.Printers;
using Torlafen.Print.Utilities;

namespace Torlafen.Print.OEM
{
    /// <summary>
    /// Implementation of <seealso cref="IManagedContract{TStatus}"/> for J4000 printers.
    /// </summary>
    public class J4000Contract :
       ICoreContract<J4000Status>
       , ICartridgeContract<J4000Status, J4000ByteCommand>
       , IEdgeScanContract<J4000Status, J4000ByteCommand>
       , IDieCutAlignmentContract<J4000Status, J4000ByteCommand>
       , IDeviceInfoContract<J4000Status, J4000ByteCommand>
       , IErrorContract<J4000Status, ErrorFlagsLX910>
       , IFactoryDefaultsContract<J4000ByteCommand>
       , IFeedBehaviorDefinitions<J4000Status, J4000ByteCommand>
       , IFlashPageContract<J4000ByteCommand>
       , IFrhhContract<J4000Status, J4000ByteCommand>
       , ILabelFeedStatus<J4000Status, J4000ByteCommand>
       , INetworkContract<J4000Status, J4000ByteCommand>
       , IStockFeedStatus<J4000Status, J4000ByteCommand>
       , IUsbSerialContract<J4000Status, J4000ByteCommand>
        , ISTM32Contract<J4000Status>
       , IManagedContract<J4000Status>

    {
        #region IErrorContract Implementations

        /// <summary>
        /// Converts a general error int into a LX910 flags value.
        /// </summary>
        /// <param name="errorFlags">The flag value to convert.</param>
        /// <returns>A new <see cref="ErrorFlagsLX910"/> with the same flag parsed.</returns>
        public ErrorFlagsLX910 CastErrors(int errorFlags) => (ErrorFlagsLX910)errorFlags;

        #endregion IErrorContract Implementations

        #region IStockFeedButton Implementations

        /// <summary>
        /// This printer does not have a powerup button.
        /// </summary>
        public bool HasPowerupButton => false;

        #endregion IStockFeedButton Implementations
        #region ICoreContract Implementations

        /// <summary>
        /// Parses the machine status from a an LX910 status.
        /// </summary>
        /// <param name="status">The status to parse.</param>
        /// <returns>The attained. <see cref="SystemStatus"/>.</returns>
        public SystemStatus ParseStatus(J4000Status status) => StatusUtility.ParseSystemStatus(status.SystemStatus);

        /// <summary>
        /// Gets the <see cref="char"/> value for the current system status.
        /// </summary>
        /// <param name="status">The status to check.</param>
        /// <returns>The current status attached.</returns>
        public char SystemState(J4000Status status) => status.SystemStatus;

        #endregion ICoreContract Implementations

        #region IDeviceInfoContract implementations

        /// <summary>
        /// Defines the cutter distance in hundredths of inch.
        /// </summary>
        /// <param name="status">The status to check from.</param>
        /// <returns>The cutter distance.</returns>
        public ushort FactoryCutterDistance(J4000Status status) => status.FactoryCutterDistance;

        /// <summary>
        /// Gets the <see cref="J4000ByteCommand"/> required to set a new distance from the top of the pully to the cutter.
        /// </summary>
        /// <param name="value">The value to set the cutter distance to.</param>
        /// <returns>The <see cref="J4000ByteCommand"/> required to set this value.</returns>
        public J4000ByteCommand FactoryCutterDistance(ushort value) => new J4000ByteCommand(LX910ByteCommand.SP07_FactoryCutterDistance(value));

        /// <summary>
        /// Gets the <see cref="J4000ByteCommand"/> required to set a new distance from the center of the print head to the vertical frame guide roller.
        /// </summary>
        /// <param name="value">The value to set the horizontal distance to.</param>
        /// <returns>The <see cref="J4000ByteCommand"/> required to set this value.</returns>
        public J4000ByteCommand FactoryHorizontalDistance(ushort value) => new J4000ByteCommand(LX910ByteCommand.SP03_FactoryHorizontalDistance(value));

        /// <summary>
        /// The distance needed to push the backing completely through the printer. This distance needs to be reached before reverse feeding can take place.
        /// Defined in 100ths of an inch.
        /// </summary>
        /// <param name="status">The machine status to check from.</param>
        /// <returns>The horizontal distance, in 100ths of an inch.</returns>
        public ushort FactoryHorizontalDistance(J4000Status status) => status.FactoryHorizontalDistance;

        /// <summary>
        /// Defines the distance between the top of TOF marking and the center of the print head.
        /// </summary>
        /// <param name="status">The status to check from.</param>
        /// <returns>The factory present distance.</returns>
        public ushort FactoryPresentDistance(J4000Status status) => status.FactoryPresentDistance;

        /// <summary>
        /// Gets the command required to set the present distance for this model.
        /// </summary>
        /// <param name="value">The new present distance, in 100ths of an inch.</param>
        /// <returns>The command required to set this value.</returns>
        public J4000ByteCommand FactoryPresentDistance(ushort value) => new J4000ByteCommand(LX910ByteCommand.SP05_FactoryPresentDistance(value));

        /// <summary>
        /// The factory defined distance between TOF marking and firing of cartridge.
        /// </summary>
        /// <param name="status">The status of the machine to check.</param>
        /// <returns>The distance to move the TOF marking before firing the ink.</returns>
        public ushort FactoryTopOfFormDistance(J4000Status status) => status.FactoryTopOfFormDistance;

        /// <summary>
        /// Gets the byte command to set the distance between the end of a liner and the start of ink printing.
        /// </summary>
        /// <param name="value">The new value to set.</param>
        /// <returns>A command to set the distance between the end of a liner and the start of ink printing.</returns>
        public J4000ByteCommand FactoryTopOfFormDistance(ushort value) => new J4000ByteCommand(LX910ByteCommand.SP01_FactoryTopOfFormDistance(value));

        /// <summary>
        /// The offset required to align die cutting.
        /// </summary>
        /// <param name="status">The printer status.</param>
        /// <returns>The distance cutting should be offset from the factory distance.</returns>
        public sbyte UserCutterOffset(J4000Status status) => status.UserCutterOffset;

        /// <summary>
        /// Gets the command required to set the user offset between the cutter distance and the applied die.
        /// </summary>
        /// <param name="value">The new offset to set.</param>
        /// <returns>The command required to set the user offset.</returns>
        public J4000ByteCommand UserCutterOffset(sbyte value) => new J4000ByteCommand(LX910ByteCommand.SP16_UserCutterOffset(value));

        public J4000ByteCommand UserHorizontalOffset(sbyte value) => new J4000ByteCommand(LX910ByteCommand.SP14_UserHorizontalOffset(value));

        public sbyte UserHorizontalOffset(J4000Status status) => status.UserHorizontalOffset;

        /// <summary>
        /// Gets the representative value for the percentage offset between legal present distance values with new factory calibration.
        /// </summary>
        /// <param name="status">The printer status.</param>
        /// <returns>The value for the factory enforced present adjustment.</returns>
        public sbyte UserPresentOffset(J4000Status status) => status.UserPresentOffset;

        /// <summary>
        /// Gets the command required to set the user offset between the TOF marking and the print head.
        /// </summary>
        /// <param name="value">The new offset to set.</param>
        /// <returns>The command required to set the user offset.</returns>
        public J4000ByteCommand UserPresentOffset(sbyte value) => new J4000ByteCommand(LX910ByteCommand.SP15_UserPresentOffset(value));

        /// <summary>
        /// The offset required to align image position.
        /// </summary>
        /// <param name="status">The printer status.</param>
        /// <returns>The distance images should be shifted from the factory default in hundredths of inch.</returns>
        public sbyte UserTopOfFormOffset(J4000Status status) => status.UserTopOfFormOffset;

        /// <summary>
        /// Gets the command needed to increase the distance between the top of the form and the start of ink printing.
        /// </summary>
        /// <param name="value">The new value to set.</param>
        /// <returns>The <see cref="J4000ByteCommand"/> required to add this much distance to the distnace between the top of the form and the start of ink printing.</returns>
        public J4000ByteCommand UserTopOfFormOffset(sbyte value) => new J4000ByteCommand(LX910ByteCommand.SP13_UserTopOfFormOffset(value));

        #endregion IDeviceInfoContract implementations

        #region IFeedBehaviorDefinitions Implementations

        /// <summary>
        /// Gets the checksum for the current hc11file.
        /// </summary>
        /// <param name="status">The status of the machine.</param>
        /// <returns>The firmware checksum.</returns>
        public char[] Hc11Checksum(J4000Status status) => status.FirmwareChecksum;

        /// <summary>
        /// Gets the attached version number and date from the latest status.
        /// </summary>
        /// <param name="status">The status of the printer.</param>
        /// <returns>
        /// A string representing the date the current HC11 firmware was going last, followed by it's version number. Will be empty or
        /// null if no response has been received from the printer.
        /// </returns>
        public char[] Hc11VersionNumberAndDate(J4000Status status) => status.VersionNumberAndDate;

        /// <summary>
        /// The retrived PGA version from the status.
        /// </summary>
        /// <param name="status">The status to check.</param>
        /// <returns>The version of the PGA attached.</returns>
        public byte PgaVersion(J4000Status status) => status.PgaVersion;

        /// <summary>
        /// Gets the STM32 firmware date from the status.
        /// </summary>
        /// <param name="status">The printer status.</param>
        /// <returns>The stm32 firmware date in the year/month/day format.</returns>
        public byte[] Stm32FirmwareDate(J4000Status status) => status.STM32FirmwareDate;

        /// <summary>
        /// Gets the STM32 firmware version from the status.
        /// </summary>
        /// <param name="status">The printer status.</param>
        /// <returns>The attached stm32 version.</returns>
        public byte[] STM32Version(J4000Status status) => status.STM32FirmwareVersion;

        #endregion IFeedBehaviorDefinitions Implementations

        #region IFrhhContract Implementation

        /// <summary>
        /// When supported by the printer, gets the ammount of correction that should be applied to the horizontal 
        /// feed rate control according to calibration.
        /// </summary>
        /// <param name="status">The printer status.</param>
        /// <returns>
        /// The correction that should be applied to the feed system, as a percentage.
        /// </returns>
        public sbyte FrhhHorizontal(J4000Status status) => status.PrintFeedSystemCorrection;

        /// <summary>
        /// When supported by the printer, gets the ammount of correction that should be applied to the vertical (page length)
        /// feed rate control according to calibration.
        /// </summary>
        /// <param name="status">The printer status.</param>
        /// <returns>
        /// The correction that should be applied to the vertical (page length) feed system, as a percentage.
        /// </returns>
        public sbyte FrhhVertical(J4000Status status) => status.PrintLengthVerticalCorrection;

        /// <summary>
        /// Gets the command required to set the percentage of correction that should be applied to the horizontal 
        /// feed rate control according to calibration.
        /// </summary>
        /// <param name="value">The new value to set.</param>
        /// <returns>The command required to set the user offset.</returns>
        public J4000ByteCommand SetHorizontalFrhhCommand(sbyte value) => new J4000ByteCommand(LX910ByteCommand.SP36_PrintFeedRateAdjustment(value));

        /// <summary>
        /// Gets the command required to set the percentage of correction that should be applied to the vertical (page length)
        /// feed rate control according to calibration.
        /// </summary>
        /// <param name="value">The new value to set.</param>
        /// <returns>The command required to set the user offset.</returns>
        public J4000ByteCommand SetVerticalFrhhCommand(sbyte value) => new J4000ByteCommand(LX910ByteCommand.SP38_PageLengthVerticalFeedAdjustment(value));

        #endregion IFrhhContract Implementation

        #region ICartridgeContract & IUsbSerialContract

        /// <summary>
        /// Gets whether the attached cartridge needs to be aligned.
        /// </summary>
        /// <param name="status">The status of the machine to check.</param>
        /// <returns>True if alignment is needed. Otherwise false.</returns>
        public bool AlignmentNeededSet(J4000Status status) => status.PenAlignmentNeeded == 1;

        /// <summary>
        /// The OEM value the printer will treat as a legal cartridge.
        /// </summary>
        /// <param name="status">The status to check.</param>
        /// <returns>The OEM id of the models legal carriers.</returns>
        public AllowedCartridgeID AllowedCartridgeOemID(J4000Status status) => (AllowedCartridgeID)status.AllowedCartridgeOemID;

        /// <summary>
        /// The machine ID of the attached cartridge. Unknown unless one is attached.
        /// </summary>
        /// <param name="status">The status to check from.</param>
        /// <returns>The value of the attached cartridge.</returns>
        public LogicalCartridgeID CartridgeID(J4000Status status) => (LogicalCartridgeID)status.CartridgeType;

        /// <summary>
        /// The current status of the attached ink cartridge.
        /// </summary>
        /// <param name="status">The status of the attached cartridge.</param>
        /// <returns>
        /// The attached ink cartridge state. Will be <see cref="CarrierStatus.FaultMalfunction"/> when first connected.
        /// </returns>
        public CarrierStatus CartridgeStatus(J4000Status status) => (CarrierStatus)status.CartridgeStatus;

        /// <summary>
        /// When in Idle states, the interval that must pass before sending an <see cref="C27_SpitToMaintainCartridge.ETX27" /> command.
        /// </summary>
        /// <returns>The time, in half seconds, between spits to the maintenance vessel.</returns>
        public byte HalfSecondsBetweenMaintenanceSpits(J4000Status status) => status.PenIdleTime;

        /// <summary>
        /// The OEM value the printer believes is attached.
        /// </summary>
        /// <param name="status">The status to check.</param>
        /// <returns>The OEM ID of the model attached right now.</returns>
        public AllowedCartridgeID InstalledCartridgeOemID(J4000Status status) => (AllowedCartridgeID)status.InstalledCartridgeOemID;

        /// <summary>
        /// Identifies whether the printer is idle.
        /// </summary>
        /// <param name="status">The status to check from.</param>
        /// <returns>Whether the printer is idle.</returns>
        public bool IsIdle(J4000Status status) => status.SystemStatus == 'I';

        /// <summary>
        /// The ammount of pages between spit and wipe maintenance procedures.
        /// </summary>
        /// <returns>The amount of times the printer needs print before spiting to the wipe station.</returns>
        public byte PagesBetweenMaintenanceWipes(J4000Status status) => status.NumberLabelsPerWipe;

        /// <summary>
        /// The ammount of seconds before the printer attempts to cap the printhead.
        /// </summary>
        /// <returns>The current value set for printhead cap timer.</returns>
        public ushort PenCapTimeout(J4000Status status) => status.CapTimer;

        /// <summary>
        /// Gets the command required to set the number of seconds between spits during the idle state.
        /// </summary>
        /// <param name="secondFrequency">The new timeout to set.</param>
        /// <returns>The <see cref="J4000ByteCommand"/> to set the time between spits in the idle state.</returns>
        public J4000ByteCommand SetMaintenanceSpitsFrequency(byte secondFrequency) => new J4000ByteCommand(LX910ByteCommand.SP20_PenIdleMaintenanceTimer(secondFrequency));

        /// <summary>
        /// Gets the command required to set the number of pages printed before the printhead is sent to the wipe station.
        /// </summary>
        /// <param name="pageFrequency">The new value to set.</param>
        /// <returns>The <see cref="J4000ByteCommand"/> to set the page frequency for wipes.</returns>
        public J4000ByteCommand SetMaintenanceWipesFrequency(byte pageFrequency) => new J4000ByteCommand(LX910ByteCommand.SP31_NumberOfLabelsPerPenWipe(pageFrequency));

        public J4000ByteCommand SetPenCapTimeout(ushort secondTimeout)
        {
            return new J4000ByteCommand(LX910ByteCommand.SP17_PenCapTimer(secondTimeout));
        }

        /// <summary>
        /// Gets the command required to toggle whether the cartridge should be being aligned.
        /// </summary>
        /// <param name="status">The status to check from.</param>
        /// <param name="enabled">Whether the model should be assuming alignment is attempting to occur.</param>
        /// <returns>A command to set whether alignment is going on.</returns>
        public J4000ByteCommand SetSuppressAlignment(J4000Status status, bool enabled)
        {
            var setMode = status.SystemMode.SetByteEnumFlag(SystemModeFlagsLX910.ShowAlignmentNeeded, !enabled);
            return new J4000ByteCommand(LX910ByteCommand.SP27_SystemModeControl((byte)setMode));
        }

        /// <summary>
        /// Gets whether cartridge alignment has been toggled.
        /// </summary>
        /// <param name="status">The status of the machine to check.</param>
        /// <returns>True if no alignment should be run. False if advised normal.</returns>
        public bool SuppressAlignmentNeeded(J4000Status status) => !status.SystemMode.HasFlag(SystemModeFlagsLX910.ShowAlignmentNeeded);

        /// <summary>
        /// Gets the calibration of the AA sensor.
        /// </summary>
        /// <param name="status">The status with the values.</param>
        /// <returns>The sensor calibration value.</returns>
        public byte GetAASensorCalibration(J4000Status status) => status.AutoAlignmentSensorCalibration;

        /// <summary>
        /// Gets the value of the AA sensor as currently measured.
        /// </summary>
        /// <param name="status">The status with the values.</param>
        /// <returns>The curernt value of the sensor.</returns>
        public byte GetAASensorValue(J4000Status status) => status.AutoAlignmentSensorValue;

        /// <summary>
        /// Gets whether the horizontal edge scanning is enabled.
        /// </summary>
        /// <param name="status">The status to gain information from.</param>
        /// <returns>True if edge scanning is enabled. Otherwise false.</returns>
        public byte GetScanEnabled(J4000Status status) => status.HorizontalScanEnable;

        /// <summary>
        /// Gets the the number of times the edge scan detect needs to exceed before taking action.
        /// </summary>
        /// <param name="status">The status with the setting.</param>
        /// <returns>The edge scan detection cound.</returns>
        public byte GetScanSkipCount(J4000Status status) => status.HorizontalEdgeScanSkipCount;

        /// <summary>
        /// Gets the command required to enable edge scan.
        /// </summary>
        /// <param name="enabled">0 means discard. 1 means scan.</param>
        /// <returns>The command required to enable or prevent edge scanning.</returns>
        public J4000ByteCommand HorizontalScanEnabled(byte enabled) => new J4000ByteCommand(LX910ByteCommand.SP34_HorizontalEdgeScanEnabled(enabled));

        /// <summary>
        /// Gets the command required to set the number of times the edge scan detect needs to exceed before taking action.
        /// </summary>
        /// <param name="count">The count to exceed before taking action.</param>
        /// <returns>The command required to set the edge scan detection count.</returns>
        public J4000ByteCommand HorizontalScanSkipCount(byte count) => new J4000ByteCommand(LX910ByteCommand.SP29_HorizontalEdgeScanSkipCount(count));
        #endregion ICartridgeContract & IUsbSerialContract

        #region IStockFeedStatus Implementation

        /// <summary>
        /// True if the system mode flags indicate user should use the old newer method of loading liner. Otherwise false.
        /// </summary>
        /// <param name="status">The status to check.</param>
        /// <returns>Whether the new kind of feed is enabled.</returns>
        public bool GetEnableOldStyleFeed(J4000Status status)
        {
            return status.SystemMode.HasFlag(SystemModeFlagsLX910.UseOldPaperLoadMethod);
        }

        /// <summary>
        /// Gets the command required to enable or disable feeding in the old style.
        /// </summary>
        /// <param name="status">The status to check current system mode from.</param>
        /// <param name="enabled">Whether to enable.</param>
        /// <returns>The command required to set the system mode for this.</returns>
        public J4000ByteCommand SetOldStyleFeedEnabled(J4000Status status, bool enabled)
        {
            var currentMode = status.SystemMode;
            byte enableFlag = (byte)currentMode.SetByteEnumFlag(SystemModeFlagsLX910.UseOldPaperLoadMethod, enabled);
            return new J4000ByteCommand(LX910ByteCommand.SP27_SystemModeControl(enableFlag));
        }
        #endregion IStockFeedStatus Implementation

        #region IFlashPageContract Implementation

        /// <summary>
        /// The command required to ask for a specific flash page.
        /// </summary>
        /// <param name="page">Which flash page to ask for.</param>
        /// <returns>The <see cref="J4000ByteCommand"/> required to ask for the data in the given page.</returns>
        public J4000ByteCommand GetFlashPageData(byte page) => new J4000ByteCommand(LX910ByteCommand.C12_RequestFlashPageData(page));

        /// <summary>
        /// Gets the the command required to send data to the flash page of the given flash page.
        /// </summary>
        /// <param name="page">Which flash page to send to.</param>
        /// <param name="data">The data of the flash page.</param>
        /// <returns>The <see cref="J4000ByteCommand"/> required to send the command to the given flash page.</returns>
        public J4000ByteCommand SendFlashPageData(byte page, ByteSequence data) => new J4000ByteCommand(LX910ByteCommand.C11_StoreFlashPageData(page, data));
        #endregion IFlashPageContract Implementation

        #region ILabelFeedStatus Implementation

        public J4000ByteCommand SetTopOfFormCommand(TopOfFormSensorModes mode) => new J4000ByteCommand(LX910ByteCommand.SP33_TopOfFormSensorMode((byte)mode));

        public byte TOFSensorCalibration(J4000Status status) => status.TOFSensorCalibration;

        public TopOfFormSensorModes TOFSensorMode(J4000Status status) => status.TopOfFormSensorMode;

        public byte TopOfFormSensorHigh(J4000Status status) => status.TopOfFormSensorHigh;

        public byte TopOfFormSensorLow(J4000Status status) => status.TopOfFormSensorLow;
        #endregion ILabelFeedStatus Implementation

        #region INetworkContract Implementations

        /// <summary>
        /// The mac address of the printer.
        /// </summary>
        /// <param name="status">The status of the printer.</param>
        /// <returns>The 4th octet of the mac address.</returns>
        public byte MacOctet4(J4000Status status) => status.MacOctet4;

        /// <summary>
        /// The mac address of the printer.
        /// </summary>
        /// <param name="status">The status of the printer.</param>
        /// <returns>The 5th octet of the mac address.</returns>
        public byte MacOctet5(J4000Status status) => status.MacOctet5;

        /// <summary>
        /// The mac address of the printer.
        /// </summary>
        /// <param name="status">The status of the printer.</param>
        /// <returns>The 6th octet of the mac address.</returns>
        public byte MacOctet6(J4000Status status) => status.MacOctet6;

        /// <summary>
        /// Gets the command required to change the mac address of the printer.
        /// </summary>
        /// <param name="octet4">The 4th octet of the mac.</param>
        /// <param name="octet5">The 5th octet of the mac.</param>
        /// <param name="octet6">The 6th octet of the mac.</param>
        /// <returns>The command required to change the mac address of the printer.</returns>
        public J4000ByteCommand SetMacAddressCommand(byte octet4, byte octet5, byte octet6) => new J4000ByteCommand(LX910ByteCommand.NewST07_StoreNewMacAddress(octet4, octet5, octet6));

        #endregion INetworkContract Implementations

        #region IManagedContract implementations

        /// <summary>
        /// All errors attached to the printer.
        /// </summary>
        /// <param name="status">The status of the printer.</param>
        /// <returns>
        /// A list of parsed errors from the printer regarding the printer's well-being.
        /// </returns>
        public byte[] ErrorBytes(J4000Status status) => status.ErrorFlags;

        /// <summary>
        /// Gets the model code of the printer to check against.
        /// </summary>
        /// <param name="status">The status of the machine to check.</param>
        /// <returns>A number representing the model we are presuming we are.</returns>
        public byte ModelNumber(J4000Status status) => status.ModelNumber;

        /// <summary>
        /// The OEM number that the present firmware version is identifying. Matching these is required for calibration.
        /// </summary>
        /// <param name="status">The status to check.</param>
        /// <returns>The OEM number that the system believes to be in use.</returns>
        public byte OEM(J4000Status status) => status.OemId;

        /// <summary>
        /// Gets the entire record type.
        /// </summary>
        /// <param name="status">The printer status to check.</param>
        public char ProductCode(J4000Status status) => status.RecordType;

        /// <summary>
        /// Gets the attached record number from the status.
        /// </summary>
        /// <param name="status">The printer status.</param>
        /// <returns>The attached record number.</returns>
        public int RecordNumber(J4000Status status) => status.RecordNumber;

        /// <summary>
        /// Gets the command 15 required to restore the printer to factory defaults.
        /// </summary>
        /// <returns>The command required to restore factory defaults.</returns>
        public J4000ByteCommand ResetFactoryDefaultCommand() => new J4000ByteCommand(LX910ByteCommand.C15_RestoreFactoryDefaults());

        /// <summary>
        /// Gets the command required to set the printer to factory defaults.
        /// </summary>
        /// <returns>The command required to restore factory defaults.</returns>
        public J4000ByteCommand SetFactoryDefaultCommand() => new J4000ByteCommand(LX910ByteCommand.C16_SetFactoryDefaults());

        /// <summary>
        /// Gets the command to set the printer's model, OEM and OEM cartridge values.
        /// </summary>
        /// <param name="modelNumber">The system model number to attach.</param>
        /// <param name="OEM">The OEM id to attach.</param>
        /// <param name="oemCartridge">The OEM cartridge to attach.</param>
        public J4000ByteCommand SystemModelOemCommand(byte modelNumber, byte OEM, ushort oemCartridge)
        {
            byte hi = (byte)(oemCartridge >> 8);
            byte lo = (byte)(oemCartridge & 0xFF);

            return new J4000ByteCommand(LX910ByteCommand.C17_SetSystemModelAndOems(modelNumber, OEM, hi, lo));
        }

        /// <summary>
        /// The total number of prints known to the machine.
        /// </summary>
        public uint TotalPrints(J4000Status status) => status.TotalNumberPrints;

        /// <summary>
        /// Gets the command needed to move the feed of the printer (used in calibration).
        /// </summary>
        /// <param name="direction">The direction to move (0x01/0x02).</param>
        /// <param name="speedSelect">The speed to move.</param>
        /// <param name="distance1">The first range limiting byte for the printer feed.</param>
        /// <param name="distance2">The second range limiting byte for the printer feed.</param>
        /// <returns>The command required to move the printer.</returns>
        public J4000ByteCommand DoFeedMovement(byte direction, byte speedSelect, byte distance1, byte distance2) => new J4000ByteCommand(LX910ByteCommand.C25_DoFeedMovements(direction, speedSelect, distance1, distance2));

        #endregion IManagedContract implementations

        #region IStockFeedStatus Implementations

        /// <summary>
        /// The speed the printer will move when commanded to forward.
        /// </summary>
        /// <param name="status">The status to check from.</param>
        /// <returns>The currently set max forward feed speed.</returns>
        public byte FeedSpeed(J4000Status status) => status.FeedSpeed;

        /// <summary>
        /// Identifies whether the printer status represents a cutter-included model.
        /// </summary>
        /// <param name="status">The status to check.</param>
        /// <returns>True if the model has a cutter.</returns>
        public bool IsCutterModel(J4000Status status) => true;

        /// <summary>
        /// Identifies whether the printer has stock loaded and ready to go.
        /// </summary>
        /// <param name="status">The status to check from.</param>
        /// <returns>Whether the model has liners loaded.</returns>
        public bool IsMediaFed(J4000Status status) => status.MediaStatus != 0;

        /// <summary>
        /// The longest distance the printer can be called to search for a notch or TOF marking.
        /// </summary>
        /// <param name="status">The status to check from.</param>
        /// <returns>The distance the printer will search for edges.</returns>
        public byte MaxLabelSearchLength(J4000Status status) => status.MaxTofSearchDistance;

        /// <summary>
        /// The value that the printer expects when no liner is in use right now.
        /// </summary>
        /// <param name="status">The status to check from.</param>
        /// <returns>The value when no liner media is not fed.</returns>
        public byte PaperOutCalibration(J4000Status status) => status.PaperOutCalibration;

        /// <summary>
        /// Gets the command required to attempt to calibrate for this value.
        /// </summary>
        public J4000ByteCommand PaperOutCalibrationCommand() => new J4000ByteCommand(LX910ByteCommand.C19_CalibratePaperOut());

        /// <summary>
        /// The attached value regarding the status of the liner.
        /// </summary>
        /// <param name="status">The status to check from.</param>
        /// <returns>The media sensor value.</returns>
        public byte PaperOutSensorValue(J4000Status status) => status.PaperOutSensorValue;

        /// <summary>
        /// The current number of labels recorded to be passed through the Present Slot.
        /// </summary>
        /// <param name="status">The status to check from.</param>
        /// <returns>The present count.</returns>
        public byte PresentCount(J4000Status status) => status.PresentCount;

        /// <summary>
        /// The attached value of the present mode.
        /// </summary>
        /// <param name="status">The status to check from.</param>
        /// <returns>The currently set present mode.</returns>
        public StockPresentModes PresentMode(J4000Status status) => status.PresentMode;

        /// <summary>
        /// The time that the printer will leave a label in the present slot after a present distance has been traversed.
        /// </summary>
        /// <param name="status">The status to check from.</param>
        /// <returns>The time before ejecting liners.</returns>
        public byte PresentTimer(J4000Status status) => status.PresentDelay;

        /// <summary>
        /// The speed the printer will move when printing and cutting.
        /// </summary>
        /// <param name="status">The status to check from.</param>
        /// <returns>The speed for when the printer is feeding.</returns>
        public byte PrintSpeed(J4000Status status) => status.PrintSpeed;

        /// <summary>
        /// The speed the printer will move when commanded to reverse.
        /// </summary>
        /// <param name="status">The status to check from.</param>
        /// <returns>The currently set max speed to reverse the printer.</returns>
        public byte ReverseSpeed(J4000Status status) => status.ReverseFeedSpeed;

        /// <summary>
        /// The speed of the printer when winding on and off a liner. Not reported by this model.
        /// </summary>
        /// <param name="status">The status to check from.</param>
        /// <returns>Always 0.</returns>
        public byte RollFeedSpeed(J4000Status status) => 0;

        /// <summary>
        /// Gets the command required to set the speed of the printer when commanded to advance.
        /// </summary>
        /// <param name="value">The new value of the speed.</param>
        /// <returns>The command required to set the speed.</returns>
        public J4000ByteCommand SetFeedSpeedCommand(byte value) => new J4000ByteCommand(LX910ByteCommand.SP21_FeedForwardSpeedLimit(value));

        /// <summary>
        /// Gets the command required to set the furthest amount the machine will advance to attempt to search for the beginning of a label.
        /// </summary>
        /// <param name="value">The new value for the edge search length.</param>
        /// <returns>The command required to set the edge search length.</returns>
        public J4000ByteCommand SetMaxSearchLengthCommand(byte value) => new J4000ByteCommand(LX910ByteCommand.SP30_MaximumLabelLengthForSearch(value));

        /// <summary>
        /// Gets the command required to set the printer's present mode for liner in the present slot.
        /// </summary>
        /// <param name="value">The new present mode to set.</param>
        /// <returns>The command required to set this value on the machine.</returns>
        public J4000ByteCommand SetPresentModeCommand(StockPresentModes value) => new J4000ByteCommand(LX910ByteCommand.SP32_PresentMode((byte)value));

        /// <summary>
        /// Sets the amount of labels that should be allowed through the present slot before the printer starts to prompt for removal.
        /// </summary>
        /// <param name="value">The number of labels to allow through the printer.</param>
        public J4000ByteCommand SetPresentOnCountCommand(byte value) => new J4000ByteCommand(LX910ByteCommand.SP26_NumberOfLabelsForPresentOnCount(value));

        /// <summary>
        /// Sets the time to set allow a label to remain in the present slot after the present count has been reached.
        /// </summary>
        /// <param name="value">The new value to set, in seconds.</param>
        public J4000ByteCommand SetPresentTimerCommand(byte value) => new J4000ByteCommand(LX910ByteCommand.SP19_PresentTime(value));

        /// <summary>
        /// Gets the command required to set the speed of the printer when advancing to print or cut.
        /// </summary>
        /// <param name="value">The new value of the speed.</param>
        /// <returns>The command required to set the speed.</returns>
        public J4000ByteCommand SetPrintSpeedCommand(byte value) => new J4000ByteCommand(LX910ByteCommand.SP22_FeedPrintSpeedLimit(value));

        /// <summary>
        /// Gets the command required to set the speed of the printer when reversing.
        /// </summary>
        /// <param name="value">The new value of the speed.</param>
        /// <returns>The command required to set the speed.</returns>
        public J4000ByteCommand SetReverseSpeedCommand(byte value) => new J4000ByteCommand(LX910ByteCommand.SP23_FeedReverseSpeedLimit(value));

        /// <summary>
        /// Gets the command required to set the speed of the printer when loading and unloading liners.
        /// </summary>
        /// <param name="value">The new value of the speed.</param>
        /// <returns>The command required to set the speed.</returns>
        public J4000ByteCommand SetRollFeedSpeedCommand(byte value) => throw new System.InvalidOperationException("LX910 does not support setting of feed roll speed.");

        /// <summary>
        /// Gets the command to toggle whether a cutter module is attached.
        /// </summary>
        /// <returns>Tne command required to toggle the cutter module that was detected.</returns>
        public J4000ByteCommand ToggleCutterCommand() => new J4000ByteCommand(LX910ByteCommand.C2D_CutterTestFunction(0x00));

        #endregion IStockFeedStatus Implementations

        #region IUsbSerialContract Implementations

        /// <summary>
        /// Gets the current configured USB serial number.
        /// </summary>
        /// <param name="status">The status to check.</param>
        /// <returns>The serial number the printer will attempt to attach over USB.</returns>
        public string GetUsbSerialNumber(J4000Status status) => new string(status.UsbSerialNumber);

        /// <summary>
        /// Gets the command required to change the serial number over USB.
        /// </summary>
        /// <param name="value1">A number for the best supported serial number.</param>
        /// <param name="value2">Back up number.</param>
        /// <param name="value3">Back up number.</param>
        public J4000ByteCommand SetUsbSerialNumber(byte value1, byte value2, byte value3) => new J4000ByteCommand(LX910ByteCommand.C0C_SetUsbSerialNumber(value1, value2, value3));

        #endregion IUsbSerialContract Implementations
    }
}
