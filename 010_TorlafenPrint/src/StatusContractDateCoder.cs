/*
 * Maps the generic printer-module contracts onto the DateCoder model: each member either reads one
 * field from a DateCoderStatusStruct or builds the matching DateCoderByteCommand. Modules that
 * take a contract call these members, so they need not know this model's status layout or command
 * codes.
 */
using Torlafen.Print.PrinterDefinitions;
using Torlafen.Print.PrinterDefinitions.DateCoder;
using Torlafen.Print.Printers;
using Torlafen.Print.Modules;
using Torlafen.Print.Modules.Errors;
using Torlafen.Print.Utilities;
using Optional;
using Optional.Collections;

namespace Torlafen.Print
{
    public class StatusContractDateCoder : IManagedContract<DateCoderStatusStruct>, ICoreContract<DateCoderStatusStruct>,
        IDeviceInfoContract<DateCoderStatusStruct, DateCoderByteCommand>, IUsbSerialContract<DateCoderStatusStruct, DateCoderByteCommand>,
        IErrorContract<DateCoderStatusStruct, ErrorFlags_DateCoder>, IFlashPageContract<DateCoderByteCommand>, IFactoryDefaultsContract<DateCoderByteCommand>
    {
        /// <summary>
        /// This model reports no power-up button to modules that ask.
        /// </summary>
        public bool HasPowerupButton => false;

        /// <summary>
        /// The raw status character is converted by StatusUtility rather than here.
        /// </summary>
        public SystemStatus ParseStatus(DateCoderStatusStruct status) => StatusUtility.ParseSystemStatus(status.SystemStatus);

        /// <summary>
        /// A plain cast with no range check, so bits with no named flag survive as unnamed values.
        /// </summary>
        public ErrorFlags_DateCoder CastErrors(int errorBytes) => (ErrorFlags_DateCoder)errorBytes;

        public byte[] ErrorBytes(DateCoderStatusStruct status) => status.ErrorFlag;

        public DateCoderByteCommand GetFlashPageData(byte pageNumber) => DateCoderByteCommand.C12_RequestFlashPageData(pageNumber);

        /// <summary>
        /// Every character in the field is copied, including any padding characters it holds.
        /// </summary>
        public string GetUsbSerialNumber(DateCoderStatusStruct status) => new string(status.UsbSerialNumber);

        public char[] Hc11Checksum(DateCoderStatusStruct status) => status.ChecksumOfFirmware;

        public char[] Hc11VersionNumberAndDate(DateCoderStatusStruct status) => status.VersionNumberAndDate;

        public byte ModelNumber(DateCoderStatusStruct status) => status.ModelNumber;

        public byte OEM(DateCoderStatusStruct status) => status.OemId;

        public byte PgaVersion(DateCoderStatusStruct status) => status.PgaVersionNumber;

        /// <summary>
        /// The product code is read from the record type field of the status.
        /// </summary>
        public char ProductCode(DateCoderStatusStruct status) => status.RecordType;

        public int RecordNumber(DateCoderStatusStruct status) => status.RecordNumber;

        public DateCoderByteCommand ResetFactoryDefaultCommand() => DateCoderByteCommand.C15_RestoreFactoryDefaultsFromFlash();

        public DateCoderByteCommand SendFlashPageData(byte pageNumber, ByteSequence data) => DateCoderByteCommand.C11_StoreFlashPageData(pageNumber, data);

        public DateCoderByteCommand SetFactoryDefaultCommand() => DateCoderByteCommand.C16_SetFactoryDefaultsToFlash();

        /// <summary>
        /// The three bytes go into the command unchanged, in the order given.
        /// </summary>
        public DateCoderByteCommand SetUsbSerialNumber(byte value1, byte value2, byte value3)
            => DateCoderByteCommand.C0C_SetUsbSerialForEnumeration(value1, value2, value3);

        /// <summary>
        /// The OEM parameter hides the OEM method inside this expression.
        /// </summary>
        public DateCoderByteCommand SystemModelOemCommand(byte modelNumber, byte OEM, ushort oemCartridge) 
            => DateCoderByteCommand.C17_SetSystemModelAndOemS(modelNumber, OEM, oemCartridge);

        public char SystemState(DateCoderStatusStruct status) => status.SystemStatus;

        public uint TotalPrints(DateCoderStatusStruct status) => status.TotalNumberOfPrints;
    }
}
