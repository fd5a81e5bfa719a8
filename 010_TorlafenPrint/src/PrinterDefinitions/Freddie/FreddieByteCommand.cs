/*
 * Commands of the frosting printer. The repository holds the names the control module calls but
 * not their byte encoding, so every factory fails at run time until the encoding is added; status
 * reading does not need them.
 */
using System;
using Torlafen.Print.Printers.Freddie;

namespace Torlafen.Print.PrinterDefinitions.Freddie
{
    /// <summary>
    /// A command is a ByteSequence plus access to its raw bytes. The constructor is private, so
    /// every instance has to come from one of the static factories below.
    /// </summary>
    public class FreddieByteCommand : IPrinterCommand
    {
        /// <summary>
        /// Private, so no caller can build a command from arbitrary bytes. Any encoding that is
        /// added must go through a named factory.
        /// </summary>
        private FreddieByteCommand(ByteSequence bytes)
        {
            Bytes = bytes;
        }

        /// <summary>
        /// Holds the encoded command. Nothing here changes it after construction.
        /// </summary>
        public ByteSequence Bytes { get; }

        /// <summary>
        /// This is what IPrinterCommand consumers read. It hands the work to the sequence, so the
        /// bytes are exactly those the factory put in.
        /// </summary>
        public byte[] GetBytes() => Bytes.GetBytes();

        /// <summary>
        /// It is typed to return a command so that each factory can stay a one-line expression, but
        /// the throw expression means it never returns. Because the message uses nameof, it follows
        /// a factory through a rename.
        /// </summary>
        private static FreddieByteCommand Unknown(string name) =>
            throw new NotSupportedException($"The byte encoding of the Freddie command {name} is not known.");

        /// <summary>
        /// Calling this or any factory below throws NotSupportedException at once. Code that
        /// reaches for these commands must expect the exception.
        /// </summary>
        public static FreddieByteCommand CarouselCalibrationCommand() => Unknown(nameof(CarouselCalibrationCommand));
        /// <summary>
        /// The movement and position arguments are taken but not read, because the call throws
        /// before any encoding would use them.
        /// </summary>
        public static FreddieByteCommand CarouselMoveCommand(byte movement) => Unknown(nameof(CarouselMoveCommand));
        public static FreddieByteCommand LoadCookieCommand() => Unknown(nameof(LoadCookieCommand));
        public static FreddieByteCommand MotorXMoveCommand(ushort position) => Unknown(nameof(MotorXMoveCommand));
        public static FreddieByteCommand MotorYMoveCommand(ushort position) => Unknown(nameof(MotorYMoveCommand));
        public static FreddieByteCommand MotorZMoveCommand(ushort position) => Unknown(nameof(MotorZMoveCommand));
        public static FreddieByteCommand MoveToCameraPositionCommand() => Unknown(nameof(MoveToCameraPositionCommand));
        public static FreddieByteCommand PlungerHomeCommand() => Unknown(nameof(PlungerHomeCommand));
        public static FreddieByteCommand PlungerTogglePressureCommand() => Unknown(nameof(PlungerTogglePressureCommand));
        public static FreddieByteCommand ValveMoveCommand(byte position) => Unknown(nameof(ValveMoveCommand));
        public static FreddieByteCommand ZSensorCalibrationCommand() => Unknown(nameof(ZSensorCalibrationCommand));
        public static FreddieByteCommand ZSensorScanCalibrationDumpCommand() => Unknown(nameof(ZSensorScanCalibrationDumpCommand));
        public static FreddieByteCommand ZSensorScanDumpCommand() => Unknown(nameof(ZSensorScanDumpCommand));

        // EEPROM settings
        public static FreddieByteCommand EE09_XMotorMaxPWM(byte value) => Unknown(nameof(EE09_XMotorMaxPWM));
        /// <summary>
        /// The EEPROM factories take the value type of their setting: bytes for the PWM limits and
        /// carousel offset, signed bytes for the valve offsets, and 16-bit values for speeds and
        /// positions.
        /// </summary>
        public static FreddieByteCommand EE10_YMotorMaxPWM(byte value) => Unknown(nameof(EE10_YMotorMaxPWM));
        public static FreddieByteCommand EE11_ZMotorMaxPWM(byte value) => Unknown(nameof(EE11_ZMotorMaxPWM));
        public static FreddieByteCommand EE12_XMotorMinPWM(byte value) => Unknown(nameof(EE12_XMotorMinPWM));
        public static FreddieByteCommand EE13_YMotorMinPWM(byte value) => Unknown(nameof(EE13_YMotorMinPWM));
        public static FreddieByteCommand EE14_ZMotorMinPWM(byte value) => Unknown(nameof(EE14_ZMotorMinPWM));
        public static FreddieByteCommand EE15_ValveSmallOffset(sbyte value) => Unknown(nameof(EE15_ValveSmallOffset));
        public static FreddieByteCommand EE16_ValveBigOffset(sbyte value) => Unknown(nameof(EE16_ValveBigOffset));
        public static FreddieByteCommand EE17_ValveSpeed(ushort value) => Unknown(nameof(EE17_ValveSpeed));
        public static FreddieByteCommand EE20_CarouselSpeed(ushort value) => Unknown(nameof(EE20_CarouselSpeed));
        public static FreddieByteCommand EE23_CarouselOffset(byte value) => Unknown(nameof(EE23_CarouselOffset));
        /// <summary>
        /// The carousel position count comes in as its enum and not as a raw number.
        /// </summary>
        public static FreddieByteCommand EE24_CarouselPositions(FreddieCarouselPositionCount value) => Unknown(nameof(EE24_CarouselPositions));
        public static FreddieByteCommand EE26_ZPositionPickHeight(ushort value) => Unknown(nameof(EE26_ZPositionPickHeight));
        public static FreddieByteCommand EE29_TrayPickYOutPickPosition(ushort value) => Unknown(nameof(EE29_TrayPickYOutPickPosition));
        public static FreddieByteCommand EE30_ZSensorExtrusionPositionAdder(ushort value) => Unknown(nameof(EE30_ZSensorExtrusionPositionAdder));
        public static FreddieByteCommand EE31_TrayPickXOutPickPosition(ushort value) => Unknown(nameof(EE31_TrayPickXOutPickPosition));
    }
}
