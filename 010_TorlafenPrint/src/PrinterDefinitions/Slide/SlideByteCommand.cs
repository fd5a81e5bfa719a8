namespace Torlafen.Print.PrinterDefinitions.Slide
{
    using Torlafen.Print.Utilities;

    public class SlideByteCommand : IPrinterCommand
    {
        private SlideByteCommand(ByteSequence bytes)
        {
            this.Bytes = bytes;
        }

        public ByteSequence Bytes { get; }

        public static SlideByteCommand A51_16_PreloadSlide(byte ribbonType, byte overallHeat, byte month, byte day, byte year)
        {
            var bytes = new ByteSequence(0x1b, 0x51, 0x16, 0x01)
                .Append(ribbonType, overallHeat)
                .Append(0x00, month, day, year)
                .PadTo(23)
                .ConcatChecksum();

            return new SlideByteCommand(bytes);
        }

        /// <summary>
        /// Used To Set System Page Values. Try not to have the printer update these settings too often as they could potentially wear out the flash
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
        public static SlideByteCommand C00_SetSystemSetupVariables(byte o, byte n, byte b1, byte b2)
        {
            var sequence = new ByteSequence(0x1B, 0x04, 0x00, o, n, b1, b2).ConcatChecksum();
            return new SlideByteCommand(sequence);
        }

        public static SlideByteCommand C05_ResetSystem()
        {
            var sequence = new ByteSequence(0x1B, 0x04, 0x05, 0x00, 0x00, 0x00, 0x00).ConcatChecksum();
            return new SlideByteCommand(sequence);
        }

        /// <summary>
        /// This Method was written way for the customers to do firmware updates. Only use in the install utility.
        /// </summary>
        public static SlideByteCommand C07_FirmwareUpdate()
        {
            var sequence = new ByteSequence(0x1B, 0x04, 0x07, 0x00, 0x00, 0x00, 0x00).ConcatChecksum();
            return new SlideByteCommand(sequence);
        }

        public static SlideByteCommand C0A_ToggleHeadLifter()
        {
            var sequence = new ByteSequence(0x1B, 0x04, 0x0A, 0x00, 0x00, 0x00, 0x00).ConcatChecksum();
            return new SlideByteCommand(sequence);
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
        public static SlideByteCommand C0B_00_SetSlideType(byte b)
        {
            var sequence = new ByteSequence(0x1B, 0x04, 0x0B, 0x00, b, 0x00, 0x00).ConcatChecksum();
            return new SlideByteCommand(sequence);
        }

        public static SlideByteCommand C0B_01_SetSlideCount(byte b)
        {
            var sequence = new ByteSequence(0x1B, 0x04, 0x0B, 0x01, 0x00, b, 0x00).ConcatChecksum();
            return new SlideByteCommand(sequence);
        }

        /// <summary>
        /// This will Raise The Lifter To The Printing Position (Most likely for Testing Only)
        /// In the C programing codes, this would be refered to as RaiseLifterUpNow
        /// </summary>
        public static SlideByteCommand C0B_MoveLifterToUpPosition()
        {
            var sequence = new ByteSequence(0x1B, 0x04, 0x0B, 0x00, 0x00, 0x00, 0x00).ConcatChecksum();
            return new SlideByteCommand(sequence);
        }

        public static SlideByteCommand C0C_SetUsbSerialForEnumeration(byte s1, byte s2, byte s3)
        {
            var sequence = new ByteSequence(0x1B, 0x04, 0x0C, s1, s2, s3, 0x00).ConcatChecksum();
            return new SlideByteCommand(sequence);
        }

        /// <summary>
        /// Note that you should not use this command to manipulate the ribbon while it's printing a card
        /// </summary>
        public static SlideByteCommand C0D_TightenRibbon()
        {
            var sequence = new ByteSequence(0x1B, 0x04, 0x0D, 0x00, 0x00, 0x00, 0x00).ConcatChecksum();
            return new SlideByteCommand(sequence);
        }

        public static SlideByteCommand C0F_DoSlideLoadAndEjectCycle()
        {
            var sequence = new ByteSequence(0x1B, 0x04, 0x0F, 0x00, 0x00, 0x00, 0x00).ConcatChecksum();
            return new SlideByteCommand(sequence);
        }

        public static SlideByteCommand C10_DoRibbonCalibration()
        {
            var sequence = new ByteSequence(0x1B, 0x04, 0x10, 0x00, 0x00, 0x00, 0x00).ConcatChecksum();
            return new SlideByteCommand(sequence);
        }

        public static SlideByteCommand C11_StoreFlashPageData(byte p, ByteSequence data)
        {
            var packets = new ByteSequence(0x1B, 0x04, 0x11, p, 0x00, 0x00, 0x00).ConcatChecksum();
            return new SlideByteCommand(StatusUtility.AppendFlashPageData(packets, data, p));
        }

        public static SlideByteCommand C12_RequestFlashPageData(byte p)
        {
            var sequence = new ByteSequence(0x1B, 0x04, 0x12, p, 0x00, 0x00, 0x00).ConcatChecksum();
            return new SlideByteCommand(sequence);
        }

        public static SlideByteCommand C15_RestoreFactoryDefaults()
        {
            var sequence = new ByteSequence(0x1B, 0x04, 0x15, 0x00, 0x00, 0x00, 0x00).ConcatChecksum();
            return new SlideByteCommand(sequence);
        }

        public static SlideByteCommand C16_SaveFactoryDefaults()
        {
            var sequence = new ByteSequence(0x1B, 0x04, 0x16, 0x00, 0x00, 0x00, 0x00).ConcatChecksum();
            return new SlideByteCommand(sequence);
        }

        public static SlideByteCommand C17_SetSystemModal(byte m)
        {
            var sequence = new ByteSequence(0x1B, 0x04, 0x17, m, 0x00, 0x00, 0x00).ConcatChecksum();
            return new SlideByteCommand(sequence);
        }

        public static SlideByteCommand C1a_DoRibbonRotationSensorCalibration()
        {
            var sequence = new ByteSequence(0x1B, 0x04, 0x1a, 0x00, 0x00, 0x00, 0x00).ConcatChecksum();
            return new SlideByteCommand(sequence);
        }

        public byte[] GetBytes() => this.Bytes.GetBytes();

        #region Builders

        public static SlideByteCommand SP00_PrintSpeed(byte value) => SystemPageBuilder().Build(0, value);

        public static SlideByteCommand SP01_HeadResistance(ushort value) => SystemPageBuilder().Build(1, value);

        public static SlideByteCommand SP03_RibbonTakeUpMotorAdjustment(sbyte value) => SystemPageBuilder().Build(3, value);

        public static SlideByteCommand SP04_RibbonSupplyMotorAdjustment(sbyte value) => SystemPageBuilder().Build(4, value);

        public static SlideByteCommand SP05_Type1MonoRibbonHeatAdjustment(sbyte value) => SystemPageBuilder().Build(5, value);

        public static SlideByteCommand SP06_Type1ColorRibbonHeatAdjustment(sbyte value) => SystemPageBuilder().Build(6, value);

        /// <summary>
        /// Never change this setting
        /// </summary>
        public static SlideByteCommand SP07_Type2MonoRibbonHeatAdjustment(sbyte value) => SystemPageBuilder().Build(7, value);

        /// <summary>
        /// Never change this setting
        /// </summary>
        public static SlideByteCommand SP08_Type2ColorRibbonHeatAdjustment(sbyte value) => SystemPageBuilder().Build(8, value);

        /// <summary>
        /// Not Used
        /// </summary>
        public static SlideByteCommand SP09_NotUsed(sbyte value) => SystemPageBuilder().Build(9, value);

        public static SlideByteCommand SP10_TofOffset(sbyte value) => SystemPageBuilder().Build(10, value);

        public static SlideByteCommand SP11_HorizontalOffset(sbyte value) => SystemPageBuilder().Build(11, value);

        public static SystemPageBuilder<SlideByteCommand> SystemPageBuilder()
        {
            return new SystemPageBuilder<SlideByteCommand>(new MakeSystemPage<SlideByteCommand>(C00_SetSystemSetupVariables));
        }

        #endregion
    }
}
