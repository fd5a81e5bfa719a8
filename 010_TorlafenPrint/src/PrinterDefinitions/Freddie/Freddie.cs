/*
 * Describes the two Freddie status records, FreddieStatusA and FreddieStatusB, for marshaling
 * received bytes into packed structs with big-endian integers. It also defines flag enums for
 * their status bytes. FreddieStatusA carries mostly settings such as home positions, motor PWM
 * limits and carousel parameters. FreddieStatusB carries live state: error bits, positions, sensor
 * readings and counters. Several StatusB fields are typed directly as the byte and ushort flag
 * enums, so a marshaled record reads as named flags, while ErrorFlags stays four raw bytes
 * matching the 32 bits of ErrorFlags_Freddie.
 */
using Torlafen.Print.Utilities;
using System;
using System.Runtime.InteropServices;

namespace Torlafen.Print.PrinterDefinitions.Freddie
{
    ///<summary>Full Description Kept in UsbComm Status Structs sent to Printer</summary>
    [Flags]
    public enum CommunicationStatus_Freddie : byte
    {
        /// <summary>
        /// For example, 0x28 means XYZEngineModeEnabled | XYZEngineIsBusy.
        /// </summary>
        DefaultInputMode = 1 << 0,
        HPGLInputMode = 1 << 1,
        HPGLWaitingForXYZEngineIdle = 1 << 2,
        XYZEngineModeEnabled = 1 << 3,
        XYZEnginePendingStartup = 1 << 4,
        XYZEngineIsBusy = 1 << 5,
        /// <summary>
        /// Bit6 and Bit7 give the remaining bits names, so every byte value formats as names rather
        /// than a number.
        /// </summary>
        Bit6 = 1 << 6,
        Bit7 = 1 << 7
    }

    ///<summary>Full Description Kept in UsbComm Status Structs sent to Printer</summary>
    [Flags]
    public enum CookieStatus_Freddie : byte
    {
        /// <summary>
        /// Each state has its own bit, so one byte can carry several at once. For example, 0x05
        /// reads as CookieIsPresent | TrayIsInExtendedPosition.
        /// </summary>
        CookieIsPresent = 1 << 0,
        CookieIsLoading = 1 << 1,
        TrayIsInExtendedPosition = 1 << 2,
        CookieIsInTrayPicked = 1 << 3,
        CookieNotDetected = 1 << 4,
        Bit5 = 1 << 5,
        Bit6 = 1 << 6,
        Bit7 = 1 << 7
    }

    ///<summary>Full Description Kept in UsbComm Status Structs sent to Printer</summary>
    [Flags]
    public enum ErrorFlags_Freddie : uint
    {
        /// <summary>
        /// The flags span a full uint. For example, 0x1001 reads as XMotorStall | NoFrosting.
        /// </summary>
        None = 0,
        /// <remarks>was isuota bit1</remarks>
        XMotorStall = 1 << 0,
        /// <remarks>was isuota bit2</remarks>
        YMotorStall = 1 << 1,
        /// <remarks>was isuota bit3</remarks>
        ZMotorStall = 1 << 2,
        /// <remarks>was isuota bit4</remarks>
        XYZEngineError = 1 << 3, 
        /// <remarks>was isuota bit5</remarks>
        XMotorHomeError = 1 << 4,
        /// <remarks>was isuota bit6</remarks>
        YMotorHomeError = 1 << 5,
        /// <remarks>was isuota bit7</remarks>
        ZMotorHomeError = 1 << 6,
        /// <remarks>was isuota bit8</remarks>
        ZSensorError = 1 << 7,
        /// <remarks>was isuota bit9</remarks>
        PressureSensorError = 1 << 8,
        /// <remarks>was isuota bit10</remarks>
        ExtruderHomeError = 1 << 9,
        /// <remarks>was isuota bit11</remarks>
        ExtruderPressureError = 1 << 10,
        /// <remarks>was isuota bit12</remarks>
        ValveHomeError = 1 << 11,
        /// <remarks>was isuota bit13</remarks>
        NoFrosting = 1 << 12,
        /// <summary>
        /// Bit13 through Bit31 name the otherwise unassigned bits, so any 32-bit value formats as
        /// names.
        /// </summary>
        Bit13 = 1 << 13,
        Bit14 = 1 << 14,
        Bit15 = 1 << 15,
        Bit16 = 1 << 16,
        Bit17 = 1 << 17,
        Bit18 = 1 << 18,
        Bit19 = 1 << 19,
        Bit20 = 1 << 20,
        Bit21 = 1 << 21,
        Bit22 = 1 << 22,
        Bit23 = 1 << 23,
        Bit24 = 1 << 24,
        Bit25 = 1 << 25,
        Bit26 = 1 << 26,
        Bit27 = 1 << 27,
        Bit28 = 1 << 28,
        Bit29 = 1 << 29,
        Bit30 = 1 << 30,
        /// <summary>
        /// The 1u keeps the constant unsigned. As an int, 1 &lt;&lt; 31 is -2147483648, which
        /// cannot be converted to this uint enum in a constant expression.
        /// </summary>
        Bit31 = 1u << 31
    }

    ///<summary>Full Description Kept in UsbComm Status Structs sent to Printer</summary>
    [Flags]
    public enum ExtruderMotorStatus_Freddie : byte
    {
        /// <summary>
        /// For example, 0x81 reads as MotorIsInHomePosition | ExtruderSystemIsBusy.
        /// </summary>
        MotorIsInHomePosition = 1 << 0,
        ExtruderMotorError = 1 << 1,
        ExtruderMotorDownSensorTriggered = 1 << 2,
        Bit3 = 1 << 3,
        Bit4 = 1 << 4,
        Bit5 = 1 << 5,
        ExtruderMotorIsLockedIntoPosition = 1 << 6,
        ExtruderSystemIsBusy = 1 << 7
    }

    ///<summary>Full Description Kept in UsbComm Status Structs sent to Printer</summary>
    [Flags]
    public enum ExtruderStatus_Freddie : byte
    {
        /// <summary>
        /// Running (bit 0) and ExtruderIsRunning (bit 4) are separate bits. For example, 0x0E reads
        /// as AtHome | AtPressureTarget | PressureIsEnabled.
        /// </summary>
        None = 0,
        Running = 1 << 0,
        AtHome = 1 << 1,
        AtPressureTarget = 1 << 2,
        PressureIsEnabled = 1 << 3,
        ExtruderIsRunning = 1 << 4,
        LidIsOpen = 1 << 5,
        Bit6 = 1 << 6,
        Bit7 = 1 << 7
    }

    /// <summary>
    /// Record A uses the shared header layout, but its firmware version field is 20 characters
    /// long, where the other printers' structs use 16.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [Endian(Endianness.BigEndian, typeof(ushort), typeof(short), typeof(int), typeof(uint))]
    public struct FreddieStatusA
    {
        public readonly byte StartOfStatusCommandByte;                          //0x5C
        public readonly byte NumberOfBytesInMessageIncludingThisOneAndChecksum;
        public readonly char RecordType;                                        //0x41
        public readonly byte RecordNumber;

        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 20)]
        public readonly char[] VersionNumberOfFirmware;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
        public readonly char[] ChecksumOfFirmware;
        public readonly byte ModelNumberOfSystem;                                        //0x3A = 58
        public readonly byte VenderOemNumber;                                    //0x53 = 83
        public readonly byte EepromVersionNumber;                                 //0x3A = 58
        public readonly byte EepromSpare1;                                       //0x20 = 32
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]//		=  from ascii coded Hex for system
        public readonly char[] UsbSerialNumber;
        /// <summary>
        /// SystemMode is a plain ushort here, not a flag enum, so its bits have no names in this
        /// code.
        /// </summary>
        public readonly ushort SystemMode;
        public readonly byte NumberOfCookieTrayPositions;
        /// <summary>
        /// Positions and offsets are big-endian ushort values from 0 to 65535. For example, the
        /// bytes 0x03 0xE8 give 1000.
        /// </summary>
        public readonly ushort XMotorHomePosition;
        public readonly ushort YMotorHomePosition;                                  //DL2
        public readonly ushort ZMotorHomePosition;                                  //DL4
        public readonly ushort XMotorScanOffsetPosition;
        public readonly ushort YMotorScanOffsetPosition;
        public readonly ushort ZMotorScanOffsetPosition;
        public readonly ushort ZPositionPickPosition;
        public readonly ushort ZPositionCookieOutPosition;
        public readonly ushort XMotorCameraOffsetPosition;
        public readonly ushort YMotorCameraOffsetPosition;
        /// <summary>
        /// Valve offsets are signed bytes from -128 to 127.
        /// </summary>
        public readonly sbyte SmallValveOffset;
        public readonly sbyte BigValveOffset;
        public readonly ushort ValveMovingSpeed;
        public readonly byte ValveAcceleration;                                  //0x0A = 10
        public readonly byte ValveMotorPwm;
        public readonly byte XMotorMaxPwm;
        public readonly byte YMotorMaxPwm;
        public readonly byte ZMotorMaxPwm;
        public readonly byte XMotorMinPwm;
        public readonly byte YMotorMinPwm;
        public readonly byte ZMotorMinPwm;
        public readonly byte CarouselOffset;
        public readonly byte CarouselMotorPwm;
        public readonly byte CarouselAcceleration;
        public readonly ushort CarouselSpeed;
        public readonly ushort TrayCalibration;
        public readonly byte ZMotorHoldPwm;
        public readonly ushort YCarouselPickPosition;
        public readonly ushort ZSensorOffsetForZTracking;
        public readonly ushort XCarouselPickPosition;
        public readonly byte DebugLevel;
        /// <summary>
        /// DebugMaskLow and DebugMaskHigh are two separate 16-bit halves; the struct does not join
        /// them into one 32-bit value.
        /// </summary>
        public readonly ushort DebugMaskLow;
        public readonly ushort DebugMaskHigh;
        public readonly byte VsSettingForCannedMoves;

        /// <summary>
        /// A byte array marshals without character-set conversion, unlike the char arrays above, so
        /// these three bytes arrive exactly as sent.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 3)]
        public readonly byte[] BootVersionString;

        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)]
        public readonly byte[] Filler94;
        /// <summary>
        /// The checksum and end character are stored as read and not checked.
        /// </summary>
        public readonly byte Checksum;
        public readonly byte Endofstatuscommandcharacter;
    }

    /// <summary>
    /// Record B holds live state. Fields typed as byte flag enums take one byte each, and
    /// HpglStatus takes two because its enum is ushort-based.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [Endian(Endianness.BigEndian, typeof(ushort), typeof(short), typeof(int), typeof(uint))]
    public struct FreddieStatusB
    {
        public readonly byte StartOfStatusCommandByte;                          //0x5C
        public readonly byte NumberOfBytesInMessageIncludingThisOneAndChecksum;
        public readonly char RecordType;                                        //0x42
        public readonly byte RecordNumber;                                      //0x31 = '1'
        /// <summary>
        /// The HPGL engine status is kept as a single raw character.
        /// </summary>
        public readonly char StatusOfHpglEngine;
        /// <summary>
        /// Four raw bytes give 32 bits, matching ErrorFlags_Freddie from XMotorStall at bit 0
        /// through Bit31. The struct keeps them unconverted.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
        public readonly byte[] ErrorFlags;
        /// <summary>
        /// Big-endian 32-bit totals from 0 to 4,294,967,295.
        /// </summary>
        public readonly uint TotalLinearInchesTraveled;
        public readonly uint TotalNumberOfItemsProcessed;
        public readonly ushort ZSensorOutputValue;
        public readonly ushort WeightSensorOutputValue;
        public readonly ushort TargetWeightSensorOutputValue;
        public readonly char ValveStatus;                                       //0x4F No movement or still moving
        /// <summary>
        /// These status bytes marshal straight into their enum types, so a flag can be tested with
        /// HasFlag or a mask without any cast.
        /// </summary>
        public readonly CommunicationStatus_Freddie CommunicationStatus;              //0x4F
        public readonly UsbSuspendBits_Freddie UsbSuspendBits;
        public readonly XYZEngineSystemStatus_Freddie XyzEngineSystemStatus;
        public readonly ExtruderMotorStatus_Freddie ExtruderMotorStatus;
        public readonly ushort CurrentExtruderPosition;
        public readonly ExtruderStatus_Freddie ExtruderStatus;
        public readonly ushort CarouselPosition;
        public readonly ushort XyzEngineXPosition;
        public readonly ushort XyzEngineYPosition;
        public readonly ushort XyzEngineZPosition;
        public readonly ushort HpglCurrentXPosition;
        public readonly ushort HpglCurrentYPosition;
        public readonly ushort HpglCurrentZPosition;
        public readonly HPGLStatus_Freddie HpglStatus;
        public readonly byte XMotorSensor;
        public readonly byte YMotorSensor;
        public readonly byte ZMotorSensor;
        /// <summary>
        /// The sensor states here are single characters, not flag bytes.
        /// </summary>
        public readonly char ExtruderHomeSensor;
        public readonly char ExtruderDownSensor;
        public readonly char ValveHomeSensor;
        public readonly char CarouselHomeSensor;
        public readonly uint TotalExtruderInches;
        public readonly CookieStatus_Freddie MediaFlag;                                //0x4B= no cookie in tray  0x54 Cookie is outside of target tray
        public readonly ushort XQuadratureTrackingPosition;
        public readonly ushort YQuadratureTrackingPosition;
        public readonly char CarouselDetected;
        public readonly byte CurrentSystemAmps;
        public readonly byte MaxSystemAmps;
        public readonly ushort CurrentMaximumScanHeightFromZScan;
        public readonly ushort CookieHeightFromZScan;
        public readonly ushort CookieHeight;
        /// <summary>
        /// A ushort, so this holds at most 65,535 milliseconds, about 65.5 seconds.
        /// </summary>
        public readonly ushort LastPlotTimeInMilliseconds;

        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
        public readonly byte[] Filler2;

        /// <summary>
        /// The struct stores Checksum as read and does not verify it.
        /// </summary>
        public readonly byte Checksum;
        public readonly byte Endofstatuscommandchar;
    }

    ///<summary>Full Description Kept in UsbComm Status Structs sent to Printer</summary>
    [Flags]
    public enum UsbSuspendBits_Freddie : byte
    {
        XYZEngineBuffersAreFull = 1 << 0,
        HPGLBuffersAreFull = 1 << 1,
        XYZEngineSystemIsOnHold = 1 << 2,
        XYZEngineSystemIsInAnError = 1 << 3,
        HPGLBuffersAreOnHoldTillFunctionRelease = 1 << 4,
        InputSuspendedForInternalOperations = 1 << 5,
        SystemIsPaused = 1 << 6,
        HomingCycleInProgress = 1 << 7
    }

    ///<summary>Full Description Kept in UsbComm Status Structs sent to Printer</summary>
    [Flags]
    public enum XYZEngineSystemStatus_Freddie : byte
    {
        Idle = 1 << 0,
        OnHold = 1 << 1,
        RunMode = 1 << 2,
        JogMode = 1 << 3,
        InHomingCycle = 1 << 4,
        AlarmState = 1 << 5,
        ErrorState = 1 << 6,
        Bit7 = 1 << 7
    }

    ///<summary>Full Description Kept in UsbComm Status Structs sent to Printer</summary>
    [Flags]
    public enum HPGLStatus_Freddie : ushort
    {
        PenUp = 1,
        PenDown = 2,
        HPGLIsStarted = 4,
        FrostingPressureIsEnabled = 8,
        ValveIsOn = 16,
        HPGLEndIsRequested = 32,
        FirstMoveHasBeenDone = 64,
        InCommandReceived = 128,
        Bit8 = 256,
        Bit9 = 512,
        Bit10 = 1024,
        Bit11 = 2048,
        XYZEngineReady = 4096,
        XYZEngineSettingsHaveBeenSentToSystem = 8192,
        XYZEngineSettingsAreGood = 16384,
        HPGLReady = 32768
    }
}
