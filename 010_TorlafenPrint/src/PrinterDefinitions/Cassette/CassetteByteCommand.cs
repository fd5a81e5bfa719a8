namespace Torlafen.Print.PrinterDefinitions.Cassette
{
    using System.Text;
    using System.Linq;

    using Torlafen.Print.Utilities;

    public class CassetteByteCommand : IPrinterCommand
    {
        private CassetteByteCommand(ByteSequence bytes)
        {
            this.Bytes = bytes;
        }

        public ByteSequence Bytes { get; }

        public static CassetteByteCommand A05_09_SetHopperTypes(byte hopper1, byte hopper2, byte hopper3, byte hopper4)
            => new CassetteByteCommand(new ByteSequence(0x1b, 0x05, 0x9, hopper1, hopper2, hopper3, hopper4).ConcatChecksum());

        public static CassetteByteCommand A05_15_RestoreAutoloaderFactoryDefaults()
            => new CassetteByteCommand(new ByteSequence(0x1b, 0x05, 0x15).PadTo(7).ConcatChecksum());

        /// <summary>
        /// Used To Set System Page Values. Don't use these too often as they can wear on the flash. Use when customer calls in to change specific settings. Transmit to Printer via ComWrite
        ///
        /// <para>SP0000_1000_PrintSpeed: This will only take affect after a Reset System</para>
        /// <para>SP0001_0001_HeadResistance: This will only take affect on a Reset System</para>
        /// <para>SP0011_1000_HorizontalOffset: This will takew affect on the next printed card</para>
        /// <para>SP0010_1000_TofOffset: This will take affect on the next printed card</para>
        /// </summary>
        /// <param name="o">Any number.</param>
        /// <param name="n">The number of the setting you wish to change</param>
        /// <param name="b1">Eight bit value</param>
        /// <param name="b2">Eight bit value</param>
        public static CassetteByteCommand C00_SetSystemSetupVariables(byte o, byte n, byte b1, byte b2)
        {
            var sequence = new ByteSequence(0x1b, 0x04, 0x00, o, n, b1, b2).ConcatChecksum();
            return new CassetteByteCommand(sequence);
        }

        public static CassetteByteCommand C05_ResetSystem()
        {
            var sequence = new ByteSequence(0x1b, 0x04, 0x05, 0x00, 0x00, 0x00, 0x00).ConcatChecksum();
            return new CassetteByteCommand(sequence);
        }

        public static CassetteByteCommand C07_FirmwareUpdate()
        {
            var sequence = new ByteSequence(0x1b, 0x04, 0x07, 0x00, 0x00, 0x00, 0x00).ConcatChecksum();
            return new CassetteByteCommand(sequence);
        }

        public static CassetteByteCommand C09_TightenRibbon()
        {
            var sequence = new ByteSequence(0x1b, 0x04, 0x09, 0x00, 0x00, 0x00, 0x00).ConcatChecksum();
            return new CassetteByteCommand(sequence);
        }

        public static CassetteByteCommand C0A_ToggleHeadLifter()
        {
            var sequence = new ByteSequence(0x1b, 0x04, 0x0A, 0x00, 0x00, 0x00, 0x00).ConcatChecksum();
            return new CassetteByteCommand(sequence);
        }

        /// <summary>
        /// Predefined Slides
        /// 0=SingleSlide
        /// 1=DualSlide
        /// 2=ThreeHopperSlide
        /// 3=FourHopperSlide
        /// 4=CompactSlide
        /// 5=SelfContainedSlide
        /// </summary>
        public static CassetteByteCommand C0B_00_SetSlideType(byte b)
        {
            var sequence = new ByteSequence(0x1b, 0x04, 0x0B, 0x00, b, 0x00, 0x00).ConcatChecksum();
            return new CassetteByteCommand(sequence);
        }
        public static CassetteByteCommand C0B_01_SetSlideCount(byte b)
        {
            var sequence = new ByteSequence(0x1b, 0x04, 0x0B, 0x01, 0x00, b, 0x00).ConcatChecksum();
            return new CassetteByteCommand(sequence);
        }

        /// <summary>
        /// This will Raise The Lifter To The Printing Position (Most likely for Testing Only)
        /// In the C programing codes, this would be refered to as RaiseLifterUpNow
        /// </summary>
        public static CassetteByteCommand C0B_MoveLifterToUpPosition()
        {
            var sequence = new ByteSequence(0x1b, 0x04, 0x0B, 0x00, 0x00, 0x00, 0x00).ConcatChecksum();
            return new CassetteByteCommand(sequence);
        }

        public static CassetteByteCommand C0C_SetUsbSerialForEnumeration(byte s1, byte s2, byte s3)
        {
            var sequence = new ByteSequence(0x1b, 0x04, 0x0C, s1, s2, s3, 0x00).ConcatChecksum();
            return new CassetteByteCommand(sequence);
        }

        public static CassetteByteCommand C0F_DoCassetteLoadAndEjectCycle()
        {
            var sequence = new ByteSequence(0x1b, 0x04, 0x0F, 0x00, 0x00, 0x00, 0x00).ConcatChecksum();
            return new CassetteByteCommand(sequence);
        }

        public static CassetteByteCommand C10_DoRibbonCalibration()
        {
            var sequence = new ByteSequence(0x1b, 0x04, 0x10, 0x00, 0x00, 0x00, 0x00).ConcatChecksum();
            return new CassetteByteCommand(sequence);
        }

        public static CassetteByteCommand C11_StoreFlashPageData(byte p, ByteSequence data)
        {
            var packets = new ByteSequence(0x1b, 0x04, 0x11, p, 0x00, 0x00, 0x00).ConcatChecksum();
            return new CassetteByteCommand(StatusUtility.AppendFlashPageData(packets, data, p));
        }

        public static CassetteByteCommand C12_RequestFlashPageData(byte p)
        {
            var sequence = new ByteSequence(0x1b, 0x04, 0x12, p, 0x00, 0x00, 0x00).ConcatChecksum();
            return new CassetteByteCommand(sequence);
        }

        public static CassetteByteCommand C15_RestoreFactoryDefaults()
        {
            var sequence = new ByteSequence(0x1b, 0x04, 0x15, 0x00, 0x00, 0x00, 0x00).ConcatChecksum();
            return new CassetteByteCommand(sequence);
        }

        public static CassetteByteCommand C16_SaveFactoryDefaults()
        {
            var sequence = new ByteSequence(0x1b, 0x04, 0x16, 0x00, 0x00, 0x00, 0x00).ConcatChecksum();
            return new CassetteByteCommand(sequence);
        }

        public static CassetteByteCommand C17_SetSystemModal(byte m)
        {
            var sequence = new ByteSequence(0x1b, 0x04, 0x17, m, 0x00, 0x00, 0x00).ConcatChecksum();
            return new CassetteByteCommand(sequence);
        }

        /// <summary>
        /// Possible Display Bytes
        /// LoadingCassette
        /// EjectingCassette
        /// PrinterReady
        /// </summary>
        public static CassetteByteCommand C18_SetPrinterDisplayStringForTowerSystem(byte n, ByteSequence displayBytes)
        {
            var sequence = new ByteSequence(0x1b, 0x04, 0x18, n, 0x00, 0x00, 0x00).ConcatChecksum().Append(displayBytes);
            return new CassetteByteCommand(sequence);
        }

        /// <summary>
        /// Will set the system to feed data through the feed data app version
        /// </summary>
        public static CassetteByteCommand C1d_FeedDataThroughToTheRobotSystem()
        {
            var sequence = new ByteSequence(0x1b, 0x04, 0x1d, 0x00, 0x00, 0x00, 0x00).ConcatChecksum();
            return new CassetteByteCommand(sequence);
        }

        /// <summary>
        /// Toggles the door position  if you send it to the printer this command while the printer is in an mechanism-error 7004-margin detection error state, the printer is considered to be 'norm'. If tithe printer is in a cassette slide open errorstate then this command will cause the printer to go to a cassette slide is loading state.
        /// </summary>
        public static CassetteByteCommand C23_ToggleDoorPosition()
        {
            var sequence = new ByteSequence(0x1b, 0x04, 0x23, 0x00, 0x00, 0x00, 0x00).ConcatChecksum();
            return new CassetteByteCommand(sequence);
        }

        public byte[] GetBytes() => this.Bytes.GetBytes();

        #region Builders

        public static CassetteByteCommand SP00_PrintSpeed(byte value) => SystemPageBuilder().Build(0, value);
        public static CassetteByteCommand SP01_HeadResistance(ushort value) => SystemPageBuilder().Build(1, value);
        public static CassetteByteCommand SP03_RibbonTakeUpMotorAdjustment(sbyte value) => SystemPageBuilder().Build(3, value);
        public static CassetteByteCommand SP04_RibbonSupplyMotorAdjustment(sbyte value) => SystemPageBuilder().Build(4, value);
        public static CassetteByteCommand SP05_Type1MonoRibbonHeatAdjustment(sbyte value) => SystemPageBuilder().Build(5, value);
        public static CassetteByteCommand SP06_Type1ColorRibbonHeatAdjustment(sbyte value) => SystemPageBuilder().Build(6, value);
        /// <summary>
        /// Never change this setting
        /// </summary>
        public static CassetteByteCommand SP07_Type2MonoRibbonHeatAdjustment(sbyte value) => SystemPageBuilder().Build(7, value);
        /// <summary>
        /// Never change this setting
        /// </summary>
        public static CassetteByteCommand SP08_Type2ColorRibbonHeatAdjustment(sbyte value) => SystemPageBuilder().Build(8, value);
        /// <summary>
        /// Not Used
        /// </summary>
        public static CassetteByteCommand SP09_NotUsed(sbyte value) => SystemPageBuilder().Build(9, value);
        public static CassetteByteCommand SP10_TofOffset(sbyte value) => SystemPageBuilder().Build(10, value);
        public static CassetteByteCommand SP11_HorizontalOffset(sbyte value) => SystemPageBuilder().Build(11, value);
        public static CassetteByteCommand SP12_DriverMonoHeatLevel(byte value) => SystemPageBuilder().Build(12, value);
        public static CassetteByteCommand SP13_DriverColorHeatLevel(byte value) => SystemPageBuilder().Build(13, value);
        public static CassetteByteCommand SP14_DriverRibbonType(byte value) => SystemPageBuilder().Build(14, value);
        public static CassetteByteCommand SP15_CassetteInMode(byte value) => SystemPageBuilder().Build(15, value);
        public static CassetteByteCommand SP16_CassetteInDelayTime(byte value) => SystemPageBuilder().Build(16, value);

        public static SystemPageBuilder<CassetteByteCommand> SystemPageBuilder()
        {
            return new SystemPageBuilder<CassetteByteCommand>(new MakeSystemPage<CassetteByteCommand>(C00_SetSystemSetupVariables));
        }

        #endregion
    }
}
