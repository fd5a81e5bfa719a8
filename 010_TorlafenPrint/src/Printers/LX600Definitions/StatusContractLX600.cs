using Torlafen.Print.Connection.Status;
using Torlafen.Print.Modules;
using Torlafen.Print.Modules.Errors;
using Torlafen.Print.PrinterDefinitions;
using Torlafen.Print.PrinterDefinitions.LX600;
using Torlafen.Print.Utilities;

namespace Torlafen.Print.Printers.LX600Definitions  
{  
    /// <summary>
    /// Implements all firmware status and commands on the LX600 printer.
    /// </summary>
    public class StatusContractLX600 : ICartridgeContract<LX600Status, LX600ByteCommand>, ICoreContract<LX600Status>, IDeviceInfoContract<LX600Status, LX600ByteCommand>, IDieCutAlignmentContract<LX600Status, LX600ByteCommand>, IEdgeScanContract<LX600Status, LX600ByteCommand>, IErrorContract<LX600Status, ErrorFlagsLX600>, IFactoryDefaultsContract<LX600ByteCommand>, IFlashPageContract<LX600ByteCommand>, IFrhhContract<LX600Status, LX600ByteCommand>, ILabelFeedStatus<LX600Status, LX600ByteCommand>, ILoopUnwinderFlagStatus<LX600Status, LX600ByteCommand>, IProductionStatus<LX600Status, LX600ByteCommand>, ISTM32Contract<LX600Status>, IStockFeedStatus<LX600Status, LX600ByteCommand>, ITrackCutCount<LX600Status, LX600ByteCommand>, IManagedContract<LX600Status>, IUsbSerialContract<LX600Status, LX600ByteCommand>
    {
        #region Core Chip
        /// <summary>
        /// Casts a broad integer error flags as a <see cref="ErrorFlagsLX600"/>.
        /// </summary>
        public ErrorFlagsLX600 CastErrors(int errorFlags) => (ErrorFlagsLX600) errorFlags;

        /// <summary>
        /// Gets a value indicating whether the printer has power button, e.g. a cutter model.
        /// </summary>
        public bool HasPowerupButton => false;
    
        /// <summary>
        /// Parses the current <see cref="LX600Status"/> to a <see cref="SystemStatus"/>
        /// </summary>
        /// <param name="status">The current <see cref="LX600Status"/>.</param>
        /// <returns>The parsed <see cref="SystemStatus"/>.</returns>
        public SystemStatus ParseStatus(LX600Status status) => status.SystemStatus.ParseSystemStatus();

        /// <summary>
        /// Gets a char displaying the current system state e.g. 'P' is pause.
        /// </summary>
        /// <param name="status">The current <see cref="LX600Status"/>.</param>
        /// <returns></returns>
        public char SystemState(LX600Status status) => status.SystemStatus;

        /// <summary>
        /// Gets the number of cuts since the last reset of the pizza wheel.
        /// </summary>
        /// <param name="status">The current <see cref="LX600Status"/>.</param>
        /// <returns></returns>
        public ushort CutsSinceLastReset(LX600Status status) => status.PizzaWheelCutsSinceReset;

        /// <summary>
        /// Gets the command required to reset the cutter count.
        /// </summary>
        public LX600ByteCommand GetResetCutCounterCommand() => LX600ByteCommand.C14_ClearThePizzaWheelCutterCleanCounter();

        /// <summary>
        /// Gets the total number of cuts.
        /// </summary>
        /// <param name="status">The current <see cref="LX600Status"/>.</param>
        /// <returns></returns>
        public uint TotalNumberOfCuts(LX600Status status) => status.TotalPizzaWheelCuts;

        /// <summary>
        /// Gets the factory cutter distance value from the current status.
        /// </summary>
        public ushort FactoryCutterDistance(LX600Status status) => status.FactoryCutterDistance;

        /// <summary>
        /// Gets the command required to set the factory cutter distance value.
        /// </summary>
        public LX600ByteCommand FactoryCutterDistance(ushort value) => LX600ByteCommand.SP05_FactoryMode2CutterDistance(value);

        /// <summary>
        /// Gets the command required to set the horizontal distance value.
        /// </summary>
        public LX600ByteCommand FactoryHorizontalDistance(ushort value) => LX600ByteCommand.SP61_FactoryHorizontalDistance(value);

        /// <summary>
        /// Gets the factory horizontal distance value from the current status.
        /// </summary>
        public ushort FactoryHorizontalDistance(LX600Status status) => status.FactoryHorzDistance;

        /// <summary>
        /// Gets the present value from the current status.
        /// </summary>
        public ushort FactoryPresentDistance(LX600Status status) => status.FactoryCutterDistance;

        /// <summary>
        /// Gets the command required to set the factory present distance value.
        /// </summary>
        public LX600ByteCommand FactoryPresentDistance(ushort value) => LX600ByteCommand.SP05_FactoryMode2CutterDistance(value);

        /// <summary>
        /// Gets the factory top-of-form distance value from the current status.
        /// </summary>
        public ushort FactoryTopOfFormDistance(LX600Status status) => status.FactoryTOFDistance;

        /// <summary>
        /// Gets the command required to set the factory top-of-form distance value.
        /// </summary>
        public LX600ByteCommand FactoryTopOfFormDistance(ushort value) => LX600ByteCommand.SP01_FactoryMode2TopOfFormDistance(value);

        /// <summary>
        /// Gets the user cutter offset value from the current status.
        /// </summary>
        public sbyte UserCutterOffset(LX600Status status) => status.UserCutterOffset;

        /// <summary>
        /// Gets the command required to set the user cutter offset value.
        /// </summary>
        public LX600ByteCommand UserCutterOffset(sbyte value) => LX600ByteCommand.SP15_UserMode2CutterOffset(value);

        /// <summary>
        /// Gets the command required to set the user horizontal distance.
        /// </summary>
        public LX600ByteCommand UserHorizontalOffset(sbyte value) => LX600ByteCommand.SP60_UserHorizontalOffset(value);

        /// <summary>
        /// Gets the user horizontal distance.
        /// </summary>
        public sbyte UserHorizontalOffset(LX600Status status) => status.UserHorzOffset;

        /// <summary>
        /// Gets the user offset from the current status.
        /// </summary>
        public sbyte UserPresentOffset(LX600Status status) => status.UserCutterOffset;

        /// <summary>
        /// Gets the command required to set the user present offset value.
        /// </summary>
        public LX600ByteCommand UserPresentOffset(sbyte value) => LX600ByteCommand.SP15_UserMode2CutterOffset(value);

        /// <summary>
        /// Gets the user top-of-form distance offset value from the current status.
        /// </summary>
        public sbyte UserTopOfFormOffset(LX600Status status) => status.UserTOFOffset;

        /// <summary>
        /// Gets the commmand required to set the user top-of-form distance offset value.
        /// </summary>
        public LX600ByteCommand UserTopOfFormOffset(sbyte value) => LX600ByteCommand.SP13_UserMode2TopOfFormOffset(value);

        /// <summary>
        /// Gets the A/A Sensor Calibration from the current status.
        /// </summary>
        public byte GetAASensorCalibration(LX600Status status) => status.AASensorCalibration;

        /// <summary>
        /// Gets the A/A Sensor Value from the current status.
        /// </summary>
        public byte GetAASensorValue(LX600Status status) => status.AASensorValue;

        /// <summary>
        /// Gets the enabled setting for horizontal label edge scanning command from the current status.
        /// </summary>
        public byte GetScanEnabled(LX600Status status) => status.HorizontalScanEnabled;

        /// <summary>
        /// Gets the count from the current status for horizontal edge scan skipping.
        /// </summary>
        public byte GetScanSkipCount(LX600Status status) => status.EdgeScanLabels;

        /// <summary>
        /// Gets the command required to set enable state for horizontal label edge scanning .
        /// </summary>
        public LX600ByteCommand HorizontalScanEnabled(byte enabled) => LX600ByteCommand.SP34_HorizontalLabelEdgeScanEnable(enabled);

        /// <summary>
        /// Gets the command required to set the count for horizontal edge scan skipping.
        /// </summary>
        public LX600ByteCommand HorizontalScanSkipCount(byte count) => LX600ByteCommand.SP29_HorizontalEdgeScanSkipCount(count);
        
        #endregion
        
        #region Cartridge  
        /// <summary>
        /// Gets a bool indicating if an alignment is needed to achieve print accuracy.
        /// For the latest printer firmware, the alignment must be done each restart or 
        /// power-cycle.
        /// </summary>
        /// <param name="status">The current <see cref="LX600Status"/>.</param>
        /// <returns>A <see cref="bool"/> indicating whether alignment is needed.</returns>
        public bool AlignmentNeededSet(LX600Status status) => status.AlignNeededCartridge == 1;

        /// <summary>
        /// Gets the <see cref="AllowedCartridgeID" /> - assigned by firmware.
        /// </summary>
        /// <param name="status">The current <see cref="LX600Status"/>.</param>
        /// <returns>A <see cref="AllowedCartridgeID"/>.</returns>
        public AllowedCartridgeID AllowedCartridgeOemID(LX600Status status) => (AllowedCartridgeID) status.CartridgeOEMIDAllowed;

        /// <summary>
        /// Gets the <see cref="LogicalCartridgeID" /> - assigned by firmware.
        /// </summary>
        /// <param name="status">The current <see cref="LX600Status"/>.</param>
        /// <returns>A <seealso cref="LogicalCartridgeID"/>.</returns>
        public LogicalCartridgeID CartridgeID(LX600Status status) => (LogicalCartridgeID) status.CartridgeType;

        /// <summary>
        /// Gets the <see cref="CarrierStatus" /> of the ink cartridge, such as missing, capped, or ready.
        /// </summary>
        /// <param name="status">The current <see cref="LX600Status"/>.</param>
        /// <returns></returns>
        public CarrierStatus CartridgeStatus(LX600Status status) => status.PenStatus;
        
        /// <summary>
        /// Gets the maintenance spit duration in half seconds between spits,
        /// normally 30 seconds.
        /// </summary>
        /// <param name="status">The current <see cref="LX600Status"/>.</param>
        /// <returns>A <see cref="byte"/> containing the maintenance frequency.</returns>
        public byte HalfSecondsBetweenMaintenanceSpits(LX600Status status) => status.PenIdleTime;

        /// <summary>
        /// Gets the <see cref="AllowedCartridgeID"/> - assigned at time of manufacture.
        /// </summary>
        /// <param name="status">The current <see cref="LX600Status"/>.</param>
        /// <returns>A <see cref="AllowedCartridgeID"/> containing the OEM ID of the ink.</returns>
        public AllowedCartridgeID InstalledCartridgeOemID(LX600Status status) => (AllowedCartridgeID) status.CartridgeOEMID;

        /// <summary>
        /// Gets a bool indicating if the printer is idle.
        /// </summary>
        /// <param name="status">The current <see cref="LX600Status"/>.</param>
        /// <returns></returns>
        public bool IsIdle(LX600Status status) => status.SystemStatus == 'I';

        /// <summary>
        /// Gets the number of pages between maintenance wipes.
        /// </summary>
        /// <param name="status">The current <see cref="LX600Status"/>.</param>
        /// <returns>A <see cref="byte"/> containing the wipes frequency.</returns>
        public byte PagesBetweenMaintenanceWipes(LX600Status status) => status.NumLabelsPerWipe;

        /// <summary>
        /// Gets the number of seconds in which to delay before auto-capping.
        /// </summary>
        /// <param name="status">The current <see cref="LX600Status"/>.</param>
        /// <returns>A <see cref="ushort"/> containing the seconds timeout.</returns>
        public ushort PenCapTimeout(LX600Status status) => status.CapTimer;

        /// <summary>
        /// Gets the <see cref="LX600ByteCommand"/> to set the number of half seconds between
        /// maintenance spits.
        /// </summary>
        /// <param name="secondFrequency">A <see cref="byte"/> value of the half seconds to use.</param>
        /// <returns>A <see cref="LX600ByteCommand"/> instance.</returns>
        public LX600ByteCommand SetMaintenanceSpitsFrequency(byte secondFrequency) => LX600ByteCommand.SP20_PenIdleMaintenanceTimer(secondFrequency);

        /// <summary>
        /// Gets the <see cref="LX600ByteCommand"/> to set the number of pages between maintenance wipes.
        /// </summary>
        /// <param name="pageFrequency">A <see cref="byte"/> value of the number of pages to use.</param>
        /// <returns>A <see cref="LX600ByteCommand"/> instance.</returns>
        public LX600ByteCommand SetMaintenanceWipesFrequency(byte pageFrequency) => LX600ByteCommand.SP31_NumberOfLabelsPerPenWipe(pageFrequency);

        /// <summary>
        /// Gets the <see cref="LX600ByteCommand"/> to set the number of seconds in which to delay before auto-capping.
        /// </summary>
        /// <param name="secondTimeout">A <see cref="ushort"/> value of the seconds to use.</param>
        /// <returns>A <see cref="LX600ByteCommand"/> instance.</returns>
        public LX600ByteCommand SetPenCapTimeout(ushort secondTimeout) => LX600ByteCommand.SP17_PenCapTimer(secondTimeout);

        /// <summary>
        /// Gets the <see cref="LX600ByteCommand"/> to set the alignment suppression flag based
        /// on the passed state.
        /// </summary>
        /// <param name="status">Current <see cref="LX600Status"/> to act upon.</param>
        /// <param name="enabled">If true, the flag bit is set via a bit-wise '|' operation, and if false,
        /// the negative is used.</param>
        /// <returns></returns>
        public LX600ByteCommand SetSuppressAlignment(LX600Status status, bool enabled)
        {
            var modeFlags = status.SystemMode.SetByteEnumFlag(SystemModeFlagsLX600.SuppressAlignmentNeededFlag, enabled);
            return LX600ByteCommand.SP27_SystemModeControl((byte) modeFlags);
        }

        /// <summary>
        /// Gets a bool indicating whether alignment requests should always return not needed.
        /// </summary>
        /// <param name="status">The current <see cref="LX600Status"/>.</param>
        /// <returns>A <see cref="bool"/> indicating whether alignment is suppressed.</returns>
        public bool SuppressAlignmentNeeded(LX600Status status) => status.SystemMode.HasFlag(SystemModeFlagsLX600.SuppressAlignmentNeededFlag);
        #endregion
        
        #region FRHH    

        /// <summary>
        /// Gets the label feed rate horizontal (FRHH) adjustment used by the printer, the command-side.
        /// </summary>
        /// <param name="status">Current <see cref="LX600Status"/> to act upon.</param>
        /// <returns></returns>
        public sbyte FrhhHorizontal(LX600Status status) => status.PrintAdvanceCorrection;

        /// <summary>
        /// Gets the label feed rate vertical (FRHH) adjustment used by the printer, the command-side.
        /// </summary>
        /// <param name="status">Current <see cref="LX600Status"/> to act upon.</param>
        /// <returns></returns>
        public sbyte FrhhVertical(LX600Status status) => status.PrintLengthCorrection;

        /// <summary>
        /// Gets the <see cref="LX600ByteCommand"/> required to set the label feed rate horizontal (FRHH) adjustment.
        /// </summary>
        /// <param name="value">A <see cref="sbyte"/> value of the adjustment.</param>
        /// <returns>A <see cref="LX600ByteCommand"/> instance.</returns>
        public LX600ByteCommand SetHorizontalFrhhCommand(sbyte value) => LX600ByteCommand.SP36_PrintFeedRateAdjustment(value);

        /// <summary>
        /// Gets the <see cref="LX600ByteCommand"/> required to set the label feed rate vertical (FRHH) adjustment.
        /// </summary>
        /// <param name="value">A <see cref="sbyte"/> value of the adjustment.</param>
        /// <returns>A <see cref="LX600ByteCommand"/> instance.</returns>
        public LX600ByteCommand SetVerticalFrhhCommand(sbyte value) => LX600ByteCommand.SP38_PageLengthVerticalFeedAdjustmentForContinuousFeed(value);

        #endregion
        #region Device Info   

        /// <summary>
        /// Gets the HC11 firmware checksum.
        /// </summary>
        /// <param name="status">Current <see cref="LX600Status"/> to act upon.</param>
        /// <returns></returns>
        public char[] Hc11Checksum(LX600Status status) => status.ChecksumFW;

        /// <summary>
        /// Gets the HC11 firmware version number and date.
        /// </summary>
        /// <param name="status">Current <see cref="LX600Status"/> to act upon.</param>
        /// <returns></returns>
        public char[] Hc11VersionNumberAndDate(LX600Status status) => status.VersionDate;

        /// <summary>
        /// Gets the PGA version.
        /// </summary>
        /// <param name="status">Current <see cref="LX600Status"/> to act upon.</param>
        /// <returns></returns>
        public byte PgaVersion(LX600Status status) => status.PGAVersion;

        /// <summary>
        /// Gets the STM32 firmware date.
        /// </summary>
        /// <param name="status">Current <see cref="LX600Status"/> to act upon.</param>
        /// <returns></returns>
        public byte[] Stm32FirmwareDate(LX600Status status) => status.Stm32FirmwareDate;

        /// <summary>
        /// Gets the STM32 firmware version.
        /// </summary>
        /// <param name="status">Current <see cref="LX600Status"/> to act upon.</param>
        /// <returns></returns>
        public byte[] STM32Version(LX600Status status) => status.STM32FirmwareVersion;
            
        #endregion
        #region Errors    

        /// <summary>
        /// Gets the error bytes from the current status.
        /// </summary>
        public byte[] ErrorBytes(LX600Status status) => status.ErrorFlag;
        #endregion

        #region Manage
        /// <summary>
        /// Gets the model from the current status.
        /// </summary>
        public byte ModelNumber(LX600Status status) => status.ModelNumber;

        /// <summary>
        /// Gets the OEM from the current status.
        /// </summary>
        public byte OEM(LX600Status status) => status.OEMID;

        /// <summary>
        /// Gets the product code (e.g. "!" if cutter) from the current status.
        /// </summary>
        public char ProductCode(LX600Status status) => status.RecordType;

        /// <summary>
        /// Gets the raw record number from the current status.
        /// </summary>
        public int RecordNumber(LX600Status status) => status.RecordNumber;

        /// <summary>
        /// Gets the <see cref="LX600ByteCommand"/> needed to reset from factory defaults.
        /// </summary>
        /// <returns>A <see cref="LX600ByteCommand"/> instance.</returns>
        public LX600ByteCommand ResetFactoryDefaultCommand() => LX600ByteCommand.C15_RestoreFactoryDefaultsFromFlash();

        /// <summary>
        /// Gets the <see cref="LX600ByteCommand"/> needed to set as factory defaults.
        /// </summary>
        /// <returns>A <see cref="LX600ByteCommand"/> instance.</returns>
        public LX600ByteCommand SetFactoryDefaultCommand() => LX600ByteCommand.C16_SetFactoryDefaultsToFlash();

        /// <summary>
        /// Gets the <see cref="LX600ByteCommand"/> to set the board's model number and OEM ID.
        /// </summary>
        /// <returns>A <see cref="LX600ByteCommand"/> instance.</returns>
        public LX600ByteCommand SystemModelOemCommand(byte modelNumber, byte OEM, ushort oemCartridge)
        {
            var oemHigh = (byte) (oemCartridge >> 8);
            var oemLow = (byte) (oemCartridge & 0x00FF);
            return LX600ByteCommand.C17_SetSystemModelAndOems(modelNumber, OEM, oemHigh, oemLow);
        }
        
        /// <summary>
        /// Gets the total prints from the current status.
        /// </summary>
        public uint TotalPrints(LX600Status status) => status.TotalPrints;
        #endregion

        #region PresentSensor
        /// <summary>
        /// Gets a <see cref="LX600ByteCommand"/> to set a particular <see cref="TopOfFormSensorModes"/>.
        /// </summary>
        /// <param name="mode">The <see cref="TopOfFormSensorModes"/> to apply.</param>
        /// <returns>The <see cref="LX600ByteCommand"/>.</returns>
        public LX600ByteCommand SetTopOfFormCommand(TopOfFormSensorModes mode) => LX600ByteCommand.SP33_TofMode((byte) mode);

        /// <summary>
        /// Gets the top-of-form sensor calibration value from the current state.
        /// </summary>
        public byte TOFSensorCalibration(LX600Status status) => status.TOFSensorCal;

        /// <summary>
        /// Gets the current <see cref="TopOfFormSensorModes"/> from the printer.
        /// </summary>
        public TopOfFormSensorModes TOFSensorMode(LX600Status status) => status.TOFSensorMode;

        /// <summary>
        /// Gets the top-of-form sensor high value from the current state.
        /// </summary>
        public byte TopOfFormSensorHigh(LX600Status status) => status.TofSensorHigh;

        /// <summary>
        /// Gets the top-of-form sensor low value from the current state.
        /// </summary>
        public byte TopOfFormSensorLow(LX600Status status) => status.TofSensorLow;
        #endregion

        #region Stock
        /// <summary>
        /// Gets the enable loop creation setting from the current status.
        /// </summary>
        public bool EnableLoopCreation(LX600Status status) => status.SystemMode.HasFlag(SystemModeFlagsLX600.FeedPrintLength);

        /// <summary>
        /// Gets the command required to set the enable loop creation value.
        /// </summary>
        public LX600ByteCommand SetEnableLoopCreation(LX600Status status, bool enabled)
        {
            var modeSelect = (byte) status.SystemMode.SetByteEnumFlag(SystemModeFlagsLX600.FeedPrintLength, enabled);
            return LX600ByteCommand.SP27_SystemModeControl(modeSelect);
        }
        #endregion

        #region Test Diagnostics

        /// <summary>
        /// Gets the test average speed from the current status.
        /// </summary>
        public byte AverageSpeed(LX600Status status) => status.TestSpeedAverage;

        /// <summary>
        /// Gets the <see cref="LX600ByteCommand"/> required for the carrier test mechanism.
        /// </summary>
        public LX600ByteCommand CarrierMechanismTestCommand() => LX600ByteCommand.C29_CarrierMechanismTestFunction();
        
        /// <summary>
        /// Gets the <see cref="LX600ByteCommand"/> required to clear the pen and print counts.
        /// </summary>
        public LX600ByteCommand ClearChangeCountsCommand() => LX600ByteCommand.C14_ClearThePrintAndPenChangeCounts();

        /// <summary>
        /// Gets the <see cref="LX600ByteCommand"/> required for the paper drive mechanism.
        /// </summary>
        public LX600ByteCommand FeedMechanismTestCommand() => LX600ByteCommand.C30_FeedMechanismTestFunction();

        /// <summary>
        /// Gets the nominal PWM setting from the current status.
        /// </summary>
        public byte NominalPWM(LX600Status status) => status.TestPwmNominal;

        /// <summary>
        /// Gets the variation PWM setting from the current status.
        /// </summary>
        public byte VariationPWM(LX600Status status) => status.TestPwmChange;
        #endregion

        #region FlashPage
        /// <summary>
        /// Get the <see cref="LX600ByteCommand"/> needed to get a flash page.
        /// </summary>
        public LX600ByteCommand GetFlashPageData(byte page) => LX600ByteCommand.C12_RequestFlashPageData(page);

        /// <summary>
        /// Get the <see cref="LX600ByteCommand"/> needed to store a flash page.
        /// </summary>
        public LX600ByteCommand SendFlashPageData(byte page, ByteSequence data) => LX600ByteCommand.C11_StoreFlashPageData(page, data);
        #endregion

        #region FeedMechanism

        /// <summary>
        /// Gets the command required to perform a feed control operation.
        /// </summary>
        /// <param name="direction">Direction to use, either <see cref="MovementDirections.PositiveDirection"/> or <see cref="MovementDirections.NegativeDirection"/>.</param>
        /// <param name="speedSelect">Speed to use, either <see cref="MovementSpeeds.Stopped"/> or <see cref="MovementSpeeds.Running"/>.</param>
        /// <param name="distance1"></param>
        /// <param name="distance2"></param>
        /// <returns>A <see cref="LX600ByteCommand"/> instance.</returns>
        public LX600ByteCommand DoFeedMovement(byte direction, byte speedSelect, byte distance1, byte distance2) => LX600ByteCommand.C25_DoFeedMovements(direction, speedSelect, distance1, distance2);

        /// <summary>
        /// Gets the feed speed from the current status.
        /// </summary>
        public byte FeedSpeed(LX600Status status) => status.FeedSpeed;

        /// <summary>
        /// Gets a bool indicating whether the printer is a cutter model.
        /// </summary>
        public bool IsCutterModel(LX600Status status) => true;

        /// <summary>
        /// Gets a bool indicating whether stock is detected on the printer.
        /// </summary>
        public bool IsMediaFed(LX600Status status) => status.MediaStatus != 0;
        
        /// <summary>
        /// Gets the maximum search length from the current status.
        /// </summary>
        public byte MaxLabelSearchLength(LX600Status status) => status.MaxTOFSearchDistance;

        /// <summary>
        /// Gets the paper out calibration value from the current status.
        /// </summary>
        public byte PaperOutCalibration(LX600Status status) => status.PaperOutCal;

        /// <summary>
        /// Gets the <see cref="LX600ByteCommand"/> for the paper out calibration.
        /// </summary>
        /// <returns></returns>
        public LX600ByteCommand PaperOutCalibrationCommand() => LX600ByteCommand.C19_DoPaperOutCalibration();

        /// <summary>
        /// Gets the paper out sensor value status.
        /// </summary>
        public byte PaperOutSensorValue(LX600Status status) => status.PaperOutSensorValue;

        /// <summary>
        /// Gets the present count value from the current status.
        /// </summary>
        public byte PresentCount(LX600Status status) => status.PresentCount;

        /// <summary>
        /// Gets the <see cref="StockPresentModes"/> from the current status.
        /// </summary>
        public StockPresentModes PresentMode(LX600Status status) => status.PresentMode;

        /// <summary>
        /// Gets the present timer value from the current status.
        /// </summary>
        public byte PresentTimer(LX600Status status) => status.PresentDelay;

        /// <summary>
        /// Gets the print speed value from the current status.
        /// </summary>
        public byte PrintSpeed(LX600Status status) => status.PrintSpeed;

        /// <summary>
        /// Gets the reverse speed value from the current status.
        /// </summary>
        public byte ReverseSpeed(LX600Status status) => status.ReverseFeedSpeed;

        /// <summary>
        /// Gets the roll feed speed value from the current status.
        /// </summary>
        public byte RollFeedSpeed(LX600Status status) => status.FeedRollSpeed;

        /// <summary>
        /// Gets the command required to set the feed speed setting.
        /// </summary>
        public LX600ByteCommand SetFeedSpeedCommand(byte value) => LX600ByteCommand.SP21_FeedForwardSpeedLimit(value);

        /// <summary>
        /// Gets the command required to set the maximum label length setting.
        /// </summary>
        public LX600ByteCommand SetMaxSearchLengthCommand(byte value) => LX600ByteCommand.SP30_MaximumLabelLengthForTofSearch(value);

        /// <summary>
        /// Gets the command required to set the present mode setting.
        /// </summary>
        public LX600ByteCommand SetPresentModeCommand(StockPresentModes value) => LX600ByteCommand.SP32_PresentMode((byte) value);

        /// <summary>
        /// Gets the command required to set the present count setting.
        /// </summary>
        public LX600ByteCommand SetPresentOnCountCommand(byte value) => LX600ByteCommand.SP26_NumberOfLabelsForPresentOnCount(value);

        /// <summary>
        /// Gets the command required to set the present timer setting.
        /// </summary>
        public LX600ByteCommand SetPresentTimerCommand(byte value) => LX600ByteCommand.SP19_PresentTime(value);

        /// <summary>
        /// Gets the command required to set the print speed setting.
        /// </summary>
        public LX600ByteCommand SetPrintSpeedCommand(byte value) => LX600ByteCommand.SP22_FeedPrintSpeedLimit(value);

        /// <summary>
        /// Gets the command required to set the reverse speed setting.
        /// </summary>
        public LX600ByteCommand SetReverseSpeedCommand(byte value) => LX600ByteCommand.SP23_FeedReverseSpeedLimit(value);

        /// <summary>
        /// Gets the command required to set the roll feed speed setting.
        /// </summary>
        public LX600ByteCommand SetRollFeedSpeedCommand(byte value) => LX600ByteCommand.SP56_FeedRollPullingSpeed(value);
        #endregion

        #region Carrier Mechanism
        /// <summary>
        /// Gets the command required to toggle the cutter on and off (testing).
        /// </summary>
        public LX600ByteCommand ToggleCutterCommand() => LX600ByteCommand.C2D_CutterTestFunction(0x0);
        #endregion

        #region USB Serial
        /// <summary>
        /// Gets the USB Serial Number from the current status.
        /// </summary>
        public string GetUsbSerialNumber(LX600Status status) => new string(status.USBSerialNum);

        /// <summary>
        /// Gets the <see cref="LX600ByteCommand"/> needed to set the printer USB serial. Individual bytes are
        /// used here to separate the logical data needed for the serial number.
        /// </summary>
        /// <param name="value1">The first character of the serial string.</param>
        /// <param name="value2">The second character of the serial string.</param>
        /// <param name="value3">The third character of the serial string.</param>
        /// <returns>A <see cref="LX600ByteCommand"/> instance.</returns>
        /// <remarks>The order of values passed in must be 1-2-3.</remarks>
        public LX600ByteCommand SetUsbSerialNumber(byte value1, byte value2, byte value3) => LX600ByteCommand.C0C_SetUsbSerialForEnumeration(value1, value2, value3);
        #endregion
    }
}
