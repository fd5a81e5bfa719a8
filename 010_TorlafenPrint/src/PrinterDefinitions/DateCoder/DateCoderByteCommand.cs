using System.Linq;
using System.Text;
using UnitsNet;

namespace Torlafen.Print.PrinterDefinitions.DateCoder
{
    public class DateCoderByteCommand : IPrinterCommand
    {
        #region Creation
        public DateCoderByteCommand(ByteSequence bytes)
        {
            Bytes = bytes;
        }
        #endregion

        #region Properties
        public ByteSequence Bytes { get; }
        #endregion

        #region Conversion
        public byte[] GetBytes()
        {
            return Bytes.GetBytes();
        }
        #endregion

        #region Commands
        // C00 - Sets System Setup variables.
        public static DateCoderByteCommand C00_SetSystemSetupVariables(byte o, byte n, byte b1, byte b2) => new DateCoderByteCommand(new ByteSequence(new byte[] { 0x1B, 0x04, 0x00, o, n, b1, b2 }).ConcatChecksum());
        // C05 - Resets the system.
        public static DateCoderByteCommand C05_ResetTheSystem() => new DateCoderByteCommand(new ByteSequence(new byte[] { 0x1B, 0x04, 0x05 }).PadTo(7).ConcatChecksum());
        // C07 - Updates the firmware
        public static DateCoderByteCommand C07_FirmwareUpdate() => new DateCoderByteCommand(new ByteSequence(new byte[] { 0x1B, 0x04, 0x07 }).PadTo(7).ConcatChecksum());
        // C0C - Sets USB Serial for Enumeration
        public static DateCoderByteCommand C0C_SetUsbSerialForEnumeration(byte s1, byte s2, byte s3) => new DateCoderByteCommand(new ByteSequence(new byte[] { 0x1B, 0x04, 0x0C, s1, s2, s3 }).PadTo(7).ConcatChecksum());
        // C11 - Stores flash page data
        public static DateCoderByteCommand C11_StoreFlashPageData(byte pageAddress, ByteSequence data) =>
            new DateCoderByteCommand(Utilities.StatusUtility.AppendFlashPageData(new ByteSequence(new byte[] { 0x1B, 0x04, 0x11, pageAddress }).PadTo(7).ConcatChecksum(), data, pageAddress));

        // C12 - Requests flash page data
        public static DateCoderByteCommand C12_RequestFlashPageData(byte p) => new DateCoderByteCommand(new ByteSequence(new byte[] { 0x1B, 0x04, 0x12, p }).PadTo(7).ConcatChecksum());
        // C14 - Clears the print and pen change counts
        public static DateCoderByteCommand C14_ClearThePrintAndPenChangeCounts() => new DateCoderByteCommand(new ByteSequence(new byte[] { 0x1B, 0x04, 0x14 }).PadTo(7).ConcatChecksum());
        // C15 - Restores the factory defaults from flash
        public static DateCoderByteCommand C15_RestoreFactoryDefaultsFromFlash() => new DateCoderByteCommand(new ByteSequence(new byte[] { 0x1B, 0x04, 0x15 }).PadTo(7).ConcatChecksum());
        // C16 - Sets the factory defaults to flash
        public static DateCoderByteCommand C16_SetFactoryDefaultsToFlash() => new DateCoderByteCommand(new ByteSequence(new byte[] { 0x1B, 0x04, 0x16 }).PadTo(7).ConcatChecksum());
        // C17 - Sets system model, vendor OEM, and pen OEM number
        public static DateCoderByteCommand C17_SetSystemModelAndOemS(byte m, byte v, ushort p) => new DateCoderByteCommand(new ByteSequence(new byte[] { 0x1B, 0x04, 0x17, m, v }).AppendMulti(p).ConcatChecksum());
        // C20 - Forces the pen to reread the content of its memory
        public static DateCoderByteCommand C20_ForcePenReadFunction() => new DateCoderByteCommand(new ByteSequence(new byte[] { 0x1B, 0x04, 0x20 }).PadTo(7).ConcatChecksum());
        // C21 - Pen maintenance changing
        public static DateCoderByteCommand C21_SchedulePenMaintenance(byte xx) => new DateCoderByteCommand(new ByteSequence(new byte[] { 0x1B, 0x04, 0x21, xx }).PadTo(7).ConcatChecksum());
        #endregion
    }
}
