/*
 * Holds a badge-printer smart card's contents as readable values and converts them to and from the
 * card's raw byte layout. GetPackedStruct fills every field Parse reads and writes fixed 0xFF or
 * zero bytes into the rest, so those fields are not carried through a round trip. SmartCardSerial
 * packs the media type, OEM code and unique code into the single 64-bit serial field.
 */
using System;
using System.Buffers.Binary;
using System.Linq;
using System.Text;
using Torlafen.Print.PrinterDefinitions;
using Torlafen.Common.Collections;

namespace Torlafen.Print.Modules
{
    public record SmartCardMemoryData
    {
        public SmartCardSerial SerialNumber { get; init; }

        public DateTime? ProgramDate { get; init; }

        public GasGaugeBitDefinition GaugeDefinition { get; init; }

        public RecordCollection<byte> GasGaugeBits { get; init; }

        public RecordCollection<byte> PrinterData { get; init; }

        public int PackingLocation { get; init; }

        public int PackingMachineNumber { get; init; }

        public string Comments { get; init; }

        public string Manufacturer { get; init; }

        /// <summary>
        /// Adds one '\0' terminator only when the string is shorter than the field, then pads with
        /// 0xFF; "ABC" in 34 bytes becomes 41 42 43 00 followed by thirty 0xFF bytes. A string of
        /// full length gets no terminator, and a null string throws on Length.
        /// </summary>
        private static byte[] getFormattedBytes(string sourceString, int length)
        {
            if (sourceString.Length < length)
            {
                sourceString = sourceString + '\0';
            }

            var commentBytes = System.Text.Encoding.ASCII.GetBytes(sourceString);

            return new ByteSequence(commentBytes).PadTo(length, 0xFF).GetBytes();
        }

        public SmartCardMemoryBytes GetPackedStruct()
        {
            var commentBytes = getFormattedBytes(Comments, 34);
            var manuBytes = getFormattedBytes(Manufacturer, 34);


            // ValidationCode stays zeroed, and the usage dates, bit count and checksum are written
            // as 0xFF; Parse reads none of these back.
            return new SmartCardMemoryBytes()
            {
                ValidationCode = new byte[3],
                SerialNum = SerialNumber.GetEncodedValue(),
                Month = Convert.ToByte(ProgramDate?.Month ?? 0xFF),
                Day = Convert.ToByte(ProgramDate?.Day ?? 0xFF),
                Year = Convert.ToByte((ProgramDate?.Year - 2000) ?? 0xFF),
                UnitsPerBit = GaugeDefinition.UnitsPerBit,
                StartingBitsAvailable = GaugeDefinition.StartingBitCount,
                GasGaugeArea = GasGaugeBits.Items.ToArray(),
                GasGaugeBitsCount = 0xFF,
                FirstUsedDate = Enumerable.Repeat((byte)0xFF, 3).ToArray(),
                LastUsedDate = Enumerable.Repeat((byte)0xFF, 3).ToArray(),
                PrinterDataArea = PrinterData.Items.ToArray(),
                ProgramChecksum = 0xFF,
                PackingLocation = PackingLocation,
                PackingMachineNumber = PackingMachineNumber,
                Comments = commentBytes,
                Manufacturer = manuBytes,
                FutureUse = Enumerable.Repeat((byte)0xFF, 116).ToArray()
            };
        }

        public static SmartCardMemoryData Parse(SmartCardMemoryBytes bytes)
        {
            return new SmartCardMemoryData()
            {
                SerialNumber = SmartCardSerial.Parse(bytes.SerialNum),
                ProgramDate = parseProgramDate(bytes.Year, bytes.Month, bytes.Day),
                GaugeDefinition = new GasGaugeBitDefinition(bytes.UnitsPerBit, bytes.StartingBitsAvailable),
                GasGaugeBits = bytes.GasGaugeArea.ToRecord(),
                PrinterData = bytes.PrinterDataArea.ToRecord(),
                PackingLocation = bytes.PackingLocation,
                PackingMachineNumber = bytes.PackingMachineNumber,
                Comments = GetString(bytes.Comments),
                Manufacturer = GetString(bytes.Manufacturer)
            };
        }

        /// <summary>
        /// Decoding stops at the first 0x00, so the 0xFF padding after the terminator is skipped; a
        /// field with no zero byte decodes whole, and bytes above 0x7F come out as '?'.
        /// </summary>
        internal static string GetString(byte[] stringBytes)
        {
            var validData = stringBytes.TakeWhile(b => b != 0x00).ToArray();
            return System.Text.Encoding.ASCII.GetString(validData);
        }

        internal static DateTime? parseProgramDate(byte year, byte month, byte day)
        {
            // 0xFF in any date byte marks a card whose date was never programmed.
            if (year == 0xFF || month == 0xFF || day == 0xFF)
            {
                return null;
            }

            if (month == 0 || day == 0)
            {
                return null;
            }

            // Values that pass the checks but form no real date, such as month 2 day 30, throw
            // inside DateTime and are returned as null.
            try
            {
                return new DateTime(year + 2000, month, day);
            }
            catch
            {
                return null;
            }
        }
    }


    /// <summary>
    /// The encoded value keeps MediaType in bits 0–7, OemCode in bits 8–15 and UniqueCode in bits
    /// 16–63.
    /// </summary>
    public record SmartCardSerial
    {
        public SmartCardSerial(byte mediaType, byte oemCode, ulong uniqueCode)
        {
            // Only 48 bits remain above the two one-byte fields, so a larger unique code would be
            // shifted out of the ulong.
            if (uniqueCode > 0xFFFFFFFFFFFFUL) throw new ArgumentOutOfRangeException("Unique code must fit within 6 bytes");
            MediaType = mediaType;
            OemCode = oemCode;
            UniqueCode = uniqueCode;
        }

        public byte MediaType { get; }

        public byte OemCode { get; }

        public ulong UniqueCode { get; }

        public ulong GetEncodedValue()
        {
            // Media 0x01, OEM 0x02, unique 0x03 encode to 0x030201.
            return Convert.ToUInt64(MediaType) + (Convert.ToUInt64(OemCode) << 8) + (UniqueCode << 16);
        }

        public static SmartCardSerial Parse(ulong value)
        {
            var mediaType = (byte)value;
            var oemCode = (byte)(value >> 8);
            // The shift leaves at most 48 bits, so the constructor check never fails here.
            var uniqueCode = value >> 16;
            return new SmartCardSerial(mediaType, oemCode, uniqueCode);
        }

        // we return this as a string to make it easier to display than as an
        // integer value...
        public override string ToString()
        {
            var encodedValue = GetEncodedValue();
            // Reversing bytes puts MediaType first: 0x030201 becomes 0x0102030000000000. "X2" only
            // sets a minimum width, so this prints as 102030000000000 without the leading zero.
            var result = System.Buffers.Binary.BinaryPrimitives.ReverseEndianness(encodedValue);
            return result.ToString("X2");
        }
    }
}
