/*
 * Exposes the fields of an EddieStatus record through the shared cartridge, core, device-info,
 * network, USB, flash-page and eat-data contracts, and builds EddieByteCommand objects for
 * settings and actions. The class keeps no state of its own, and most members read a single field
 * or forward their arguments to one command factory. A few members do more. SetSuppressAlignment
 * builds its command from the system mode already held in the status it is given.
 * SystemModelOemCommand splits a 16-bit cartridge OEM value into two bytes. GetErrorFlags combines
 * the first three error bytes into one flags value.
 */
using Torlafen.Print.Connection.Status;
using Torlafen.Print.Modules;
using Torlafen.Print.Modules.EatDataMode;
using Torlafen.Print.Modules.Errors;
using Torlafen.Print.PrinterDefinitions;
using Torlafen.Print.PrinterDefinitions.Eddie;
using Torlafen.Print.Utilities;

namespace Torlafen.Print.Printers.EddieDefinitions
{
    //==============================================================================
    public class StatusContractEddie :
            IStatusEddie,
            IErrorContract<EddieStatus, ErrorFlags_Eddie>,
            ICartridgeContract<EddieStatus, EddieByteCommand>,
            ICoreContract<EddieStatus>,
            IDeviceInfoContract<EddieStatus, EddieByteCommand>,
            IFactoryDefaultsContract<EddieByteCommand>,
            IFlashPageContract<EddieByteCommand>,
            IManagedContract<EddieStatus>,
            INetworkContract<EddieStatus, EddieByteCommand>,
            ISTM32Contract<EddieStatus>,
            IUsbSerialContract<EddieStatus, EddieByteCommand>,
            IEatDataContract<EddieStatus>
    //--------------------------------------------------------------------------
    {

        //--------------------------------------------------------------------------
        public ErrorFlags_Eddie CastErrors(int errorFlags) => (ErrorFlags_Eddie) errorFlags;


        //--------------------------------------------------------------------------
        public byte EatDataByte(EddieStatus status) => status.EatDataByte;

        //--------------------------------------------------------------------------
        public bool HasPowerupButton => false;

        //--------------------------------------------------------------------------
        public SystemStatus ParseStatus(EddieStatus status) => StatusUtility.ParseSystemStatus(status.SystemStatus);

        //--------------------------------------------------------------------------
        public char SystemState(EddieStatus status) => status.SystemStatus;
        #region CartridgeContract

        //--------------------------------------------------------------------------
        public bool AlignmentNeededSet(EddieStatus status) => status.PenAlignmentNeeded == 1;

        //--------------------------------------------------------------------------
        public AllowedCartridgeID AllowedCartridgeOemID(EddieStatus status) => (AllowedCartridgeID) status.SystemPenOemId;

        //--------------------------------------------------------------------------
        public LogicalCartridgeID CartridgeID(EddieStatus status) => (LogicalCartridgeID) status.CartridgeType;

        //--------------------------------------------------------------------------
        public CarrierStatus CartridgeStatus(EddieStatus status) => status.PenStatus;

        //--------------------------------------------------------------------------
        public byte HalfSecondsBetweenMaintenanceSpits(EddieStatus status) => status.PenIdleTime;

        //--------------------------------------------------------------------------
        public AllowedCartridgeID InstalledCartridgeOemID(EddieStatus status) => (AllowedCartridgeID) status.PenOemId;

        //--------------------------------------------------------------------------
        public bool IsIdle(EddieStatus status) => status.SystemStatus == 'I';

        //--------------------------------------------------------------------------
        public byte PagesBetweenMaintenanceWipes(EddieStatus status) => status.NumberOfLabelsPerPenWipe;

        //--------------------------------------------------------------------------
        public ushort PenCapTimeout(EddieStatus status) => status.PenCapTimer;

        //--------------------------------------------------------------------------
        public EddieByteCommand SetMaintenanceSpitsFrequency(byte secondFrequency)
        {
            // The byte is passed to SP20 unchanged, with no unit scaling. The printer reports the
            // same setting as PenIdleTime, which HalfSecondsBetweenMaintenanceSpits returns.
            return EddieByteCommand.SP20_PenIdleMaintenanceTimer(secondFrequency);
        }

        //--------------------------------------------------------------------------
        public EddieByteCommand SetMaintenanceWipesFrequency(byte pageFrequency)
        {
            // The page count is passed to SP31 unchanged. The printer reports it back as
            // NumberOfLabelsPerPenWipe, which PagesBetweenMaintenanceWipes returns.
            return EddieByteCommand.SP31_NumberOfLabelsPerPenWipe(pageFrequency);
        }

        //--------------------------------------------------------------------------
        public EddieByteCommand SetPenCapTimeout(ushort secondTimeout)
        {
            // The full 16-bit value goes to SP17 as one argument. PenCapTimeout reads it back from
            // PenCapTimer.
            return EddieByteCommand.SP17_PenCapTimer(secondTimeout);
        }

        //--------------------------------------------------------------------------
        public EddieByteCommand SetSuppressAlignment(EddieStatus status, bool enabled)
        {
            // The base value is the SystemMode from the status passed in, so only the
            // suppress-alignment flag is changed against that snapshot. If the status is stale,
            // the other mode bits in it are stale too, and they get written back as they are.
            SystemModeFlagsEddie flags = FlagUtilities.SetByteEnumFlag(
                    status.SystemMode,
                    SystemModeFlagsEddie.SuppressAlignmentNeededFlag,
                    enabled);
            // The whole mode flag set is cast to one byte and sent with SP27, so this command
            // writes every mode bit at once. SuppressAlignmentNeeded reads the flag back with
            // HasFlag on the same SystemMode field.
            return EddieByteCommand.SP27_SystemModeControl((byte)flags);
        }

        //--------------------------------------------------------------------------
        public bool SuppressAlignmentNeeded(EddieStatus status)
            => status.SystemMode.HasFlag(SystemModeFlagsEddie.SuppressAlignmentNeededFlag);
        #endregion

        #region CoreContract

        //--------------------------------------------------------------------------
        public byte[] Stm32FirmwareDate(EddieStatus status) => status.Stm32FirmwareDate;

        //--------------------------------------------------------------------------
        public byte[] STM32Version(EddieStatus status) => status.STM32FirmwareVersion;

        //--------------------------------------------------------------------------
        public byte[] ErrorBytes(EddieStatus status) => status.ErrorFlags;

        //--------------------------------------------------------------------------
        public byte ModelNumber(EddieStatus status) => status.ModelNumber;

        //--------------------------------------------------------------------------
        public byte OEM(EddieStatus status) => status.OemId;

        //--------------------------------------------------------------------------
        public char ProductCode(EddieStatus status) => status.RecordType;

        //--------------------------------------------------------------------------
        public int RecordNumber(EddieStatus status) => status.RecordNumber;

        //--------------------------------------------------------------------------
        public EddieByteCommand ResetFactoryDefaultCommand() => EddieByteCommand.C15_ResetFactoryDefaults();
        #endregion

        //--------------------------------------------------------------------------
        public EddieByteCommand SetFactoryDefaultCommand() => EddieByteCommand.C16_SetFactoryDefaults();
        #region CoreContract

        //--------------------------------------------------------------------------
        public EddieByteCommand SystemModelOemCommand(byte modelNumber, byte OEM, ushort oemCartridge)
        {
            // Shifting right by 8 keeps the upper byte. For example, an oemCartridge of 0x1234
            // gives an oemHigh of 0x12.
            var oemHigh = (byte)(oemCartridge >> 8);
            // Masking with 0xFF keeps the lower byte. For 0x1234, oemLow is 0x34.
            var oemLow = (byte)((oemCartridge) & 0xFF);
            // The command takes the model number and the OEM byte first, then the cartridge OEM
            // high byte, then its low byte.
            return EddieByteCommand.C17_SetSystemModelAndOemNumber(modelNumber, OEM, oemHigh, oemLow);
        }

        //--------------------------------------------------------------------------
        public uint TotalPrints(EddieStatus status) => status.TotalNumberOfPrints;
        #endregion

        #region DeviceInfoContract

        //--------------------------------------------------------------------------
        public char[] Hc11Checksum(EddieStatus status) => status.FirmwareChecksum;

        //--------------------------------------------------------------------------
        public char[] Hc11VersionNumberAndDate(EddieStatus status) => status.VersionNumberAndDate;

        //--------------------------------------------------------------------------
        public byte PgaVersion(EddieStatus status) => status.PgaVersion;
        #endregion

        #region IUsbSerialContract
        //------------------------------------------------------------------------------
        public string GetUsbSerialNumber(EddieStatus status) => new string(status.UsbSerialNumber);

        //------------------------------------------------------------------------------
        public EddieByteCommand SetUsbSerialNumber(byte value1, byte value2, byte value3)
            => EddieByteCommand.C0C_SetUsbSerialNumber(value1, value2, value3);
        #endregion

        //--------------------------------------------------------------------------
        public EddieByteCommand GetFlashPageData(byte page) => EddieByteCommand.C12_RequestFlashPageData(page);

        //--------------------------------------------------------------------------
        public EddieByteCommand SendFlashPageData(byte page, ByteSequence data)
            => EddieByteCommand.C11_StoreFlashPageData(page, data);

        //--------------------------------------------------------------------------
        public ErrorFlags_Eddie GetErrorFlags(EddieStatus status)
        {
            // Starting from None means a status with a null ErrorFlags array gives no error flags,
            // instead of throwing.
            var ret = ErrorFlags_Eddie.None;
            // The null check only protects against a missing array. The indexing below also reads
            // elements 0, 1 and 2.
            if (status.ErrorFlags != null)
            {
                // Byte 0 fills bits 0 to 7 of the flags.
                ret |= (ErrorFlags_Eddie) status.ErrorFlags[0];
                // Byte 1 is promoted to int and shifted into bits 8 to 15. For example, the bytes
                // {0x01, 0x02, 0x00} combine to 0x000201.
                ret |= (ErrorFlags_Eddie) (status.ErrorFlags[1] << 8);
                // Byte 2 fills bits 16 to 23. Any bytes after index 2 are not used in this value.
                ret |= (ErrorFlags_Eddie) (status.ErrorFlags[2] << 16);
            }

            // The value holds the OR of the three shifted bytes. A set bit shows as its
            // ErrorFlags_Eddie member when one is defined for it, and otherwise as an unnamed
            // value.
            return ret;
        }

        //--------------------------------------------------------------------------
        public byte GetPenStartingUseDate(EddieStatus status)
        {
            // The single stored byte is returned as it is, with no date conversion done here.
            return status.PenStartingUseDate;
        }

        //--------------------------------------------------------------------------
        public SystemModeFlagsEddie GetSystemModeEddie(EddieStatus status)
        {
            // This is the same typed field that SetSuppressAlignment uses as its base and that
            // SuppressAlignmentNeeded tests.
            return status.SystemMode;
        }

        //------------------------------------------------------------------------------
        public SystemStatusEddie GetSystemStatus(EddieStatus status)
        {
            // The status character is cast straight to the enum, so the enum value is the
            // character code itself. This is unlike ParseStatus, which goes through StatusUtility.
            // A character with no matching member gives an unnamed enum value instead of an error.
            return (SystemStatusEddie) status.SystemStatus;
        }

        //--------------------------------------------------------------------------
        public byte GetUserCookiePauseCount(EddieStatus status)
        {
            // The count byte is returned as stored.
            return status.UserCookiePauseCount;
        }

        #region INetworkContract

        //------------------------------------------------------------------------------
        public byte MacOctet4(EddieStatus status) => status.MacOctet4;

        //------------------------------------------------------------------------------
        public byte MacOctet5(EddieStatus status) => status.MacOctet5;

        //------------------------------------------------------------------------------
        public byte MacOctet6(EddieStatus status) => status.MacOctet6;

        //------------------------------------------------------------------------------
        public EddieByteCommand SetMacAddressCommand(byte octet4, byte octet5, byte octet6)
            => EddieByteCommand.NewST07_StoreNewMacAddress(octet4, octet5, octet6);
        #endregion
    }
}
