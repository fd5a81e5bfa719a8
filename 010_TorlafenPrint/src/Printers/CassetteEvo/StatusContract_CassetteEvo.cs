/*
 * Exposes the fields of a CassetteEvoStatus record through the shared printer contract interfaces,
 * and builds the CassetteEvoByteCommand objects for settings and actions on this printer. The
 * class keeps no state. Each getter reads one field of the status passed in, and each command
 * method forwards its arguments to one CassetteEvoByteCommand factory. A few members add a little
 * logic. GetUsbSerialNumber turns a null serial array into an empty string. MacOctet4 to MacOctet6
 * read indexes 0 to 2 of MacAddress. DoSetRobotDisplay passes the display length through
 * System.Convert.ToByte, which throws OverflowException when the length is above 255.
 */
using System.Collections.Generic;
using Torlafen.Print.Modules;
using Torlafen.Print.Modules.Autoloader;
using Torlafen.Print.Modules.Errors;
using Torlafen.Print.Modules.Ribbon;
using Torlafen.Print.PrinterDefinitions;
using Torlafen.Print.PrinterDefinitions.Autoloader;
using Torlafen.Print.PrinterDefinitions.CassetteEvo;
using Torlafen.Print.Utilities;

namespace Torlafen.Print.Printers.CassetteEvo
{
    //==============================================================================
    public class StatusContract_CassetteEvo :
            IDeviceInfoContract<CassetteEvoStatus, CassetteEvoByteCommand>,
            IErrorContract<CassetteEvoStatus, ErrorFlags_CassetteEvo>,
            IFactoryDefaultsContract<CassetteEvoByteCommand>,
            IFlashPageContract<CassetteEvoByteCommand>,
            INetworkContract<CassetteEvoStatus, CassetteEvoByteCommand>,
            ICoreContract<CassetteEvoStatus>,
            ISTM32Contract<CassetteEvoStatus>,
            IUsbSerialContract<CassetteEvoStatus, CassetteEvoByteCommand>,
            ICassettePrinterContract<CassetteEvoStatus, CassetteEvoByteCommand>,
            IManagedContract<CassetteEvoStatus>,
            IRibbonContract<CassetteEvoStatus, CassetteEvoByteCommand>
    //-------------------------------------------------------------------
    {

        //-------------------------------------------------------------------
        public ErrorFlags_CassetteEvo CastErrors(int errorFlags) => (ErrorFlags_CassetteEvo) errorFlags;

        //-------------------------------------------------------------------
        public bool HasPowerupButton => true;

        //------------------------------------------------------------------------------
        public SystemStatus ParseStatus(CassetteEvoStatus status)
        {
            // Parsing of the one-character system state is left to StatusUtility, which keeps the
            // mapping the same as for other printers. SystemState below returns the same raw
            // character unparsed, so callers can use either the parsed SystemStatus or the raw
            // code.
            return StatusUtility.ParseSystemStatus(status.PrinterSystemState);
        }

        //------------------------------------------------------------------------------
        public char SystemState(CassetteEvoStatus status) => status.PrinterSystemState;
        #region CoreContract

        //-------------------------------------------------------------------
        public byte[] ErrorBytes(CassetteEvoStatus status) => status.SystemErrorValue;

        //-------------------------------------------------------------------
        public byte ModelNumber(CassetteEvoStatus status) => status.ModelNumber;

        //-------------------------------------------------------------------
        public byte OEM(CassetteEvoStatus status) => status.OemNumberForMediaLockoutControl;

        //-------------------------------------------------------------------
        public char ProductCode(CassetteEvoStatus status) => status.ProductIdentifier;

        //-------------------------------------------------------------------
        public int RecordNumber(CassetteEvoStatus status) => status.RecordNumber;

        //-------------------------------------------------------------------
        public CassetteEvoByteCommand ResetFactoryDefaultCommand()
            => CassetteEvoByteCommand.C15_RestoreFactoryDefaults();

        //-------------------------------------------------------------------
        public CassetteEvoByteCommand SetFactoryDefaultCommand()
            => CassetteEvoByteCommand.C16_SaveFactoryDefaults();

        //-------------------------------------------------------------------
        public CassetteEvoByteCommand SystemModelOemCommand(byte modelNumber, byte OEM, ushort oemCartridge)
            => CassetteEvoByteCommand.C17_SetSystemModelAndOem(modelNumber, OEM);

        //-------------------------------------------------------------------
        public uint TotalPrints(CassetteEvoStatus status) => status.TotalNumberOfCassettesPrinted;
        #endregion

        //-------------------------------------------------------------------
        public CassetteEvoByteCommand GetFlashPageData(byte page)
            => CassetteEvoByteCommand.C12_RequestFlashPageData(page);

        //-------------------------------------------------------------------
        public CassetteEvoByteCommand SendFlashPageData(byte page, ByteSequence data)
            => CassetteEvoByteCommand.C11_StoreFlashPageData(page, data);
        #region IDeviceInfoContract

        //-------------------------------------------------------------------
        public char[] Hc11Checksum(CassetteEvoStatus status) => status.ChecksumOfFirmware;

        //-------------------------------------------------------------------
        public char[] Hc11VersionNumberAndDate(CassetteEvoStatus status)
            => status.CharactersOfVersionNumberAndDate;

        //-------------------------------------------------------------------
        public byte PgaVersion(CassetteEvoStatus status) => status.PgaVersionNumberInBinary;

        //-------------------------------------------------------------------
        public byte[] Stm32FirmwareDate(CassetteEvoStatus status)
            => status.Stm32FirmwareDateInBcdMmDdYy;

        //-------------------------------------------------------------------
        public byte[] STM32Version(CassetteEvoStatus status)
            => status.Stm32FirmwareVersionInBcdHhll;
        #endregion

        #region IUsbSerialContract

        //------------------------------------------------------------------------------
        public string GetUsbSerialNumber(CassetteEvoStatus status)
            => status.UsbSerialNumber == null ? "" : new string(status.UsbSerialNumber);

        //------------------------------------------------------------------------------
        public CassetteEvoByteCommand SetUsbSerialNumber(byte value1, byte value2, byte value3)
            => CassetteEvoByteCommand.C0C_SetUsbSerialForEnumeration(value1, value2, value3);
        #endregion

        #region INetworkContract

        //------------------------------------------------------------------------------
        public byte MacOctet4(CassetteEvoStatus status) => status.MacAddress[0];

        //------------------------------------------------------------------------------
        public byte MacOctet5(CassetteEvoStatus status) => status.MacAddress[1];

        //------------------------------------------------------------------------------
        public byte MacOctet6(CassetteEvoStatus status) => status.MacAddress[2];

        //------------------------------------------------------------------------------
        public CassetteEvoByteCommand SetMacAddressCommand(byte octet4, byte octet5, byte octet6)
            => CassetteEvoByteCommand.NewST07_StoreNewMacAddress(octet4, octet5, octet6);
        #endregion

        #region IRibbonContract

        //------------------------------------------------------------------------------
        public int BlackRibbonOverage => 900;

        //------------------------------------------------------------------------------
        public int ColorRibbonOverage => 0;

        //------------------------------------------------------------------------------
        public CassetteEvoByteCommand DoPrintheadLifterToggle()
            => CassetteEvoByteCommand.C0A_ToggleHeadLifter();

        //------------------------------------------------------------------------------
        public CassetteEvoByteCommand DoResetPrinterCommand()
            => CassetteEvoByteCommand.C05_ResetSystem();

        //------------------------------------------------------------------------------
        public CassetteEvoByteCommand DoRibbonCalibrationCommand()
            => CassetteEvoByteCommand.C10_DoRibbonCalibration();

        //------------------------------------------------------------------------------
        public byte GetBlackHeatLevel(CassetteEvoStatus status) => status.DriverHeatLevelForBlack;

        //------------------------------------------------------------------------------
        public byte GetColorHeatLevel(CassetteEvoStatus status) => status.DriverHeatLevelForColor;

        //------------------------------------------------------------------------------
        public char GetCoverOpenFlag(CassetteEvoStatus status) => status.CoverFlag;

        //------------------------------------------------------------------------------
        public ushort GetHeadResistance(CassetteEvoStatus status) => status.HeadResistance;

        //------------------------------------------------------------------------------
        public sbyte GetHorizontalOffset(CassetteEvoStatus status) => status.HorizontalOffset;

        //------------------------------------------------------------------------------
        public byte GetPrintheadThermSensorHigh(CassetteEvoStatus status)
            => status.PrintHeadThermisterHighValue;

        //------------------------------------------------------------------------------
        public byte GetPrintheadThermSensorLow(CassetteEvoStatus status)
            => status.PrintHeadThermisterLowValue;

        //------------------------------------------------------------------------------
        public byte GetPrintheadThermSensorValue(CassetteEvoStatus status)
            => status.PrintHeadThermisterValue;

        //------------------------------------------------------------------------------
        public byte GetPrintHeadVoltage(CassetteEvoStatus status) => status.PrintHeadVoltageValue;

        //------------------------------------------------------------------------------
        public byte GetPrintHeadVoltageHigh(CassetteEvoStatus status)
            => status.PrintHeadVoltageValueHigh;

        //------------------------------------------------------------------------------
        public byte GetPrintHeadVoltageLow(CassetteEvoStatus status)
            => status.PrintHeadVoltageValueLow;

        //------------------------------------------------------------------------------
        public sbyte GetRibbonBurnAdjustColor2(CassetteEvoStatus status)
            => status.Type2ColorBurnAdjust;

        //------------------------------------------------------------------------------
        public sbyte GetRibbonBurnAdjustMono2(CassetteEvoStatus status)
            => status.Type2MonoBurnAdjust;

        //------------------------------------------------------------------------------
        public ushort GetRibbonPanels(CassetteEvoStatus status)
            => status.NumberOfPanelsLeftOnRibbon;

        //------------------------------------------------------------------------------
        public ulong GetRibbonSerial(CassetteEvoStatus status)
            => status.RibbonSerialNumber;

        //------------------------------------------------------------------------------
        public byte GetRibbonType(CassetteEvoStatus status) => status.RibbonType;

        //------------------------------------------------------------------------------
        public sbyte GetTopOfFormOffset(CassetteEvoStatus status) => status.TofOffset;

        //------------------------------------------------------------------------------
        public CassetteEvoByteCommand SetBlackHeatLevel(byte value)
            => CassetteEvoByteCommand.SP12_DriverMonoHeatLevel(value);

        //------------------------------------------------------------------------------
        public CassetteEvoByteCommand SetColorHeatLevel(byte value)
            => CassetteEvoByteCommand.SP13_DriverColorHeatLevel(value);

        //------------------------------------------------------------------------------
        public CassetteEvoByteCommand SetHeadResistance(ushort value)
            => CassetteEvoByteCommand.SP01_HeadResistance(value);

        //------------------------------------------------------------------------------
        public CassetteEvoByteCommand SetHorizontalOffset(sbyte value)
            => CassetteEvoByteCommand.SP11_HorizontalOffset(value);

        //------------------------------------------------------------------------------
        public CassetteEvoByteCommand SetRibbonBurnAdjustColor2(sbyte value)
            => CassetteEvoByteCommand.SP08_Type2ColorRibbonHeatAdjustment(value);

        //------------------------------------------------------------------------------
        public CassetteEvoByteCommand SetRibbonBurnAdjustMono2(sbyte value)
            => CassetteEvoByteCommand.SP07_Type2MonoRibbonHeatAdjustment(value);

        //------------------------------------------------------------------------------
        public CassetteEvoByteCommand SetTopOfFormOffset(sbyte value)
            => CassetteEvoByteCommand.SP10_TofOffset(value);
        #endregion

        //------------------------------------------------------------------------------
        public byte GetLed1Calibration(CassetteEvoStatus status) => status.RibbonBlueLedCalibration;

        //------------------------------------------------------------------------------
        public byte GetLed2Calibration(CassetteEvoStatus status) => status.RibbonYellowLedCalibration;

        //------------------------------------------------------------------------------
        public byte GetBluePwm(CassetteEvoStatus status) => status.BlueRibbonPwm;

        //------------------------------------------------------------------------------
        public byte GetBlueSensorValue(CassetteEvoStatus status) => status.BlueRibbonValue;

        //------------------------------------------------------------------------------
        public byte GetYellowPwm(CassetteEvoStatus status) => status.YelRibbonPwm;

        //------------------------------------------------------------------------------
        public byte GetYellowSensorValue(CassetteEvoStatus status) => status.YelRibbonValue;
        #region ICassettePrinterContract

        //------------------------------------------------------------------------------
        public CassetteEvoByteCommand DoLoadAndEjectCassette()
            => CassetteEvoByteCommand.C0F_DoCassetteLoadAndEjectCycle();

        //------------------------------------------------------------------------------
        public CassetteEvoByteCommand DoSetRobotDisplay(ByteSequence displayBytes)
            => CassetteEvoByteCommand.C18_SetPrinterDisplayStringForTowerSystem(
                System.Convert.ToByte(displayBytes.Length), displayBytes);

        //------------------------------------------------------------------------------
        public byte GetCassetteInSensorHigh(CassetteEvoStatus status)
            => status.CassetteSensorHighValue;

        //------------------------------------------------------------------------------
        public byte GetCassetteInSensorLow(CassetteEvoStatus status)
            => status.CassetteSensorLowValue;

        //------------------------------------------------------------------------------
        public byte GetCassetteSensorTestValue(CassetteEvoStatus status)
            => status.CassetteInSensorLowLedTestValue;

        //------------------------------------------------------------------------------
        public byte GetPrintStatus(CassetteEvoStatus status) => status.PrintStatus;

        //------------------------------------------------------------------------------
        public CassetteEvoByteCommand DoForwardCommand(IEnumerable<byte> command)
            => CassetteEvoByteCommand.C1d_FeedDataThroughToTheRobotSystem(command);

        //------------------------------------------------------------------------------
        public ForwardedAutoloaderStatus GetAutoloaderStatus(CassetteEvoStatus status)
            => status.AutoloaderStatus;

        //------------------------------------------------------------------------------
        public byte GetCassetteLoadMode(CassetteEvoStatus status)
            => status.CassetteLoadControlMode;

        //------------------------------------------------------------------------------
        public byte GetCassetteLoadTimer(CassetteEvoStatus status)
            => status.CassetteLoadAutoTimer;

        //------------------------------------------------------------------------------
        public CassetteEvoByteCommand SetCassetteLoadMode(byte value)
            => CassetteEvoByteCommand.SP15_CassetteInMode(value);

        //------------------------------------------------------------------------------
        public CassetteEvoByteCommand SetCassetteLoadTimer(byte value)
            => CassetteEvoByteCommand.SP16_CassetteInDelayTime(value);
        #endregion
    }
}
