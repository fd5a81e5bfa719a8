using System;
using Torlafen.Print.Modules;
using Torlafen.Print.Printers;
using Torlafen.Print.PrinterDefinitions.Eddie;
using Torlafen.Print.Utilities;

namespace Torlafen.Print
{
    /// <summary>
    /// Settings and status retrieved from / set to an <c>**E** printer</c>
    /// </summary>
    public class EddieSettings : CachedStateModule<EddieStatus, EddieByteCommand>, IEddieSettings, ILedSettings, ICarouselAndTongue, IInkCartridge, IInkLowValues, IStopPrintOnInkLow, IPrinterProperties, IAmbientTemperature
    {
        internal EddieSettings(Eddie printer, Common.Logging.ITrace trace)
            : base(printer.DeviceInterface, trace)
        {
        }

        private EddieStatus GetStatusOutput()
        {
            return Printer.GetCachedStatus();
        }

        #region Ink Cartridge
        /// <summary>
        /// Gets ink cartridge properties (pigment and dye color levels)
        /// </summary>
        public InkCartridgeState Cartridge
        {
            get
            {
                EddieStatus statusOutput = GetStatusOutput();
                return InkCartridgeState.FromStatusValues((LogicalCartridgeID)statusOutput.CartridgeType, true, statusOutput.CyanMonoSpits, statusOutput.MagentaSpits, statusOutput.YellowSpits, 4);
            }
        }

        /// <summary>
        /// ExpireYear date and (OPTIONAL) start printing date (Year is 4 digit eg, 1987)
        /// </summary>
        public DateWithExpiration CartridgeShelfLife
        {
            get
            {
                EddieStatus statusOutput = GetStatusOutput();
                return DateWithExpiration.FromStatus(statusOutput.PenStartingUseDate, DateTime.Now.Year, (LogicalCartridgeID)statusOutput.CartridgeType);
            }
        }

        #endregion Ink Cartridge
        #region Ambient Temperature

        /// <summary>
        /// Gets the ambient temperature of the printer
        /// </summary>
        public byte AmbientTemperature
        {
            get
            {
                return GetStatus().AmbientTemp;
            }
        }

        #endregion Ambient Temperature
        #region IEddieProperties

        /// <summary>
        /// Gets/Sets the number of cookies allowed before force a pause
        /// </summary>
        public IPrinterProperty<byte> ConsecutiveCookiesBeforePrinting
        {
            get
            {
                return CreateProperty("Consecutive Cookies before Printing", (EddieStatus status) => status.UserCookiePauseCount, (byte value) => EddieByteCommand.SP29_UserCookiePauseCount(value));
            }
        }

        /// <summary>
        /// Gets/Sets the factory tray rotation offset
        /// </summary>
        public IPrinterProperty<ushort> FactoryTrayRotationOffset
        {
            get
            {
                return CreateProperty("Factory Tray Rotation Offset", (EddieStatus status) => status.ProductionTrayRotationOffset, (ushort value) => EddieByteCommand.SP07_ProductionTrayRotationPosition(value));
            }
        }

        /// <summary>
        /// Specifies whether to scan the entire tray before printing
        /// </summary>
        public IPrinterProperty<bool> EnableFullTrayScan
        {
            get
            {
                return new FlagProperty<EddieStatus, EddieByteCommand, bool>("Enable Full Tray Scan", Printer, (EddieStatus status) => status.SystemMode.HasFlag(SystemModeFlagsEddie.DoFullAreaScanForTopOfCookie), (EddieStatus status, bool value) => EddieByteCommand.SP27_SystemModeControl((byte)FlagUtilities.SetByteEnumFlag(status.SystemMode, SystemModeFlagsEddie.DoFullAreaScanForTopOfCookie, value)), Trace);
            }
        }

        /// <summary>
        /// Gets/set if half-speed printing is enabled
        /// </summary>
        public IPrinterProperty<bool> HalfSpeedPrintingEnabled
        {
            get
            {
                return new FlagProperty<EddieStatus, EddieByteCommand, bool>("Enable Half-speed Printing", Printer, (EddieStatus status) => status.SystemMode.HasFlag(SystemModeFlagsEddie.PrintHalfSpeed), (EddieStatus status, bool value) =>
                {
                    SystemModeFlagsEddie newSystemModeFlags = FlagUtilities.SetByteEnumFlag(status.SystemMode, SystemModeFlagsEddie.PrintHalfSpeed, value);
                    return EddieByteCommand.SP27_SystemModeControl((byte)newSystemModeFlags);
                }, Trace);
            }
        }

        /// <summary>
        /// Gets/sets if the carousel position is initialized on reset
        /// </summary>
        public IPrinterProperty<bool> InitializeCarouselPositionOnReset
        {
            get
            {
                return new FlagProperty<EddieStatus, EddieByteCommand, bool>("Inialize Carousel Position on Reset", Printer, (EddieStatus status) => !status.SystemMode.HasFlag(SystemModeFlagsEddie.AssumeCarouselPositionOnPower), (EddieStatus status, bool value) => EddieByteCommand.SP27_SystemModeControl((byte)FlagUtilities.SetByteEnumFlag(status.SystemMode, SystemModeFlagsEddie.AssumeCarouselPositionOnPower, !value)), Trace);
            }
        }

        /// <summary>
        /// Gets/sets if printing should be paused when ink is low
        /// </summary>
        public IPrinterProperty<bool> StopPrintOnInkLowEnabled
        {
            get
            {
                return new FlagProperty<EddieStatus, EddieByteCommand, bool>("Stop Printing on Ink Low", Printer, (EddieStatus status) => status.SystemMode.HasFlag(SystemModeFlagsEddie.StopPrintOnInkLow), (EddieStatus status, bool value) => EddieByteCommand.SP27_SystemModeControl((byte)FlagUtilities.SetByteEnumFlag(status.SystemMode, SystemModeFlagsEddie.StopPrintOnInkLow, value)), Trace);
            }
        }
        #endregion IEddieProperties
        #region IInkLowValues

        /// <summary>
        /// Gets the ink state of the cartridge
        /// </summary>
        public InkStates InkState => Cartridge?.GetInkState() ?? InkStates.Normal;

        /// <summary>
        /// Gets the number of times the cartridge has been changed
        /// </summary>
        public int NumCartridgeChanges
        {
            get
            {
                EddieStatus statusOutput = GetStatusOutput();
                return statusOutput.NumberOfPenChanges;
            }
        }

        /// <summary>
        /// Gets the ink low value in terms of dye spits.
        /// Returned value is only valid after a call to
        /// <see cref="SetDyeLowValue(InkLowValue)" />
        /// </summary>
        public long DyeLowValue
        {
            get;
            private set;
        }

        /// <summary>
        /// Sets the dye ink low value
        /// If successful, <see cref="DyeLowValue" /> getter will return a valid value.
        /// </summary>
        public bool SetDyeLowValue(InkLowValue dyeLowValue)
        {
            bool flag = Printer.SafeSendByteCommandAsync(EddieByteCommand.SP39_InkLowLevel0(dyeLowValue.Encoded)).Result;
            if (flag)
            {
                DyeLowValue = dyeLowValue.Decoded;
            }
            return flag;
        }

        /// <summary>
        /// Gets the pigment ink low value in terms of pigment spits.
        /// Returned value is only valid after a call to <see cref="SetPigmentLowValue(InkLowValue)" />
        /// </summary>
        public long PigmentLowValue
        {
            get;
            private set;
        }

        /// <summary>
        /// Sets the pigment ink low value
        /// If successful, <see cref="PigmentLowValue" /> getter will return a valid value
        /// </summary>
        public bool SetPigmentLowValue(InkLowValue pigmentLowValue)
        {
            bool flag = Printer.SafeSendByteCommandAsync(EddieByteCommand.SP41_InkLowLevel1(pigmentLowValue.Encoded)).Result;
            if (flag)
            {
                PigmentLowValue = pigmentLowValue.Decoded;
            }
            return flag;
        }
        #endregion IInkLowValues
        #region IPositionsOnRotationTray

        /// <summary>
        /// Gets/Sets the number of positions on the rotation tray
        /// </summary>
        public IPrinterProperty<byte> PositionsOnRotationTray
        {
            get
            {
                return CreateProperty("Positions on Rotation Tray", (EddieStatus status) => status.CookieTrayPositionCount, (byte value) => EddieByteCommand.SP26_NumberOfPositionsOnRotationTray(value));
            }
        }
        #endregion IPositionsOnRotationTray
        #region IReverseSpeed

        /// <summary>
        /// Gets/Sets the reverse speed of the tray
        /// </summary>
        public IPrinterProperty<byte> ReverseSpeed
        {
            get
            {
                return CreateProperty("Reverse Speed", (EddieStatus status) => status.ReverseFeedSpeed, (byte value) => EddieByteCommand.SP23_FeedReverseSpeedLimit(value));
            }
        }
        #endregion IReverseSpeed
        #region ICarouselAndTongue

        /// <summary>
        /// Gets the position of the carrier
        /// </summary>
        public int CarrierPosition
        {
            get
            {
                return GetStatusOutput().CarrierPosition;
            }
        }

        /// <summary>
        /// Gets/sets value that keeps the fan running
        /// </summary>
        public IPrinterProperty<byte> FanOnTime
        {
            get
            {
                return CreateProperty("Fan on Time", (EddieStatus status) => status.FanOnTime, (byte value) => EddieByteCommand.SP35_FanOnTime(value));
            }
        }

        /// <summary>
        /// Gets/sets value that sets feed speed of tray
        /// </summary>
        public IPrinterProperty<byte> FeedSpeed
        {
            get
            {
                return CreateProperty("Feed Speed", (EddieStatus status) => status.FeedSpeed, (byte value) => EddieByteCommand.SP21_FeedForwardSpeedLimit(value));
            }
        }

        /// <summary>
        /// Gets the current warning value.
        /// These bits in combination with additional bits in the status can turn-on the printer's cabinet LED to indicate different conditions.
        /// </summary>
        public int WarningStatus
        {
            get
            {
                return GetStatusOutput().WarningStatus;
            }
        }

        /// <summary>
        /// Sends the ToC sensor test command to the printer
        /// </summary>
        public bool SendTopOfCookieTest()
        {
            return Printer.SafeSendByteCommandAsync(EddieByteCommand.C18_DoTocSensorTest()).Result;
        }

        /// <summary>
        /// Gets the distance used to tell where the Top of Cookie is relative to Top of Cookie Sensor when sensor blocked.
        /// This horizontal offset is subtracted from the TOC Lift Offset due to mechanical settings.
        /// </summary>
        public IPrinterProperty<LengthResolution<ushort, Count1200>> FactoryTopOfCookieHorizontalOffset
        {
            get
            {
                return CreateProperty("Factory Top of Cookie Horizontal Distance", (EddieStatus status) => new LengthResolution<ushort, Count1200>(status.FactoryHorizontalPosition), (LengthResolution<ushort, Count1200> value) => EddieByteCommand.SP03_CookieTofDistanceHorizontalOffset(value.Count));
            }
        }

        /// <summary>
        /// Gets the distance used to tell where the Top of Cookie is relative to Top of Cookie Sensor when sensor blocked.
        /// The sensor is the upper right and is used to find the first print position, but can be used as a reference with the After This Offset
        /// </summary>
        public IPrinterProperty<LengthResolution<ushort, Count1200>> FactoryTopOfCookieOffset
        {
            get
            {
                return CreateProperty("Factory Cookie Top of Form Distance", (EddieStatus status) => new LengthResolution<ushort, Count1200>(status.FactoryTopOfFormDistance), (LengthResolution<ushort, Count1200> value) => EddieByteCommand.SP01_CookieTofDistance(value.Count));
            }
        }

        /// <summary>
        /// Gets/sets value that enables or disables top of cookie scan before printing
        /// </summary>
        public IPrinterProperty<bool> TopOfCookieScanEnabled
        {
            get
            {
                return new FlagProperty<EddieStatus, EddieByteCommand, bool>("Top of Cookies Scan Enabled", Printer, (EddieStatus status) => !status.SystemMode.HasFlag(SystemModeFlagsEddie.SkipTopOfCookieScan), (EddieStatus status, bool value) => EddieByteCommand.SP27_SystemModeControl((byte)FlagUtilities.SetByteEnumFlag(status.SystemMode, SystemModeFlagsEddie.SkipTopOfCookieScan, !value)), Trace);
            }
        }

        /// <summary>
        /// Gets the value of the top of cookie sensor
        /// </summary>
        public int TopOfCookieSensorValue
        {
            get
            {
                return GetStatusOutput().TopOfCookieValue;
            }
        }

        /// <summary>
        /// Gets/sets the user horizontal offset of the Top of Cookie Distance.
        /// Setting/getting in number of 1/300th inches
        /// </summary>
        public IPrinterProperty<LengthResolution<sbyte, Count300>> UserTopOfCookieHorizontalOffset
        {
            get
            {
                return CreateProperty("User Top of Cookie Horizontal Offset", (EddieStatus status) => new LengthResolution<sbyte, Count300>(status.UserHorizontalOffset), (LengthResolution<sbyte, Count300> value) => EddieByteCommand.SP14_UserCookieTofDistanceHorizontalOffset(value.Count));
            }
        }

        /// <summary>
        /// Gets/set the offset that is added to the Top of Cookie Distance (past where we thought the cookie would be) to ensure the cookie is raised.
        /// Setting/getting in number of 1/300th inches
        /// </summary>
        public IPrinterProperty<LengthResolution<sbyte, Count300>> UserTopOfCookieOffset
        {
            get
            {
                return CreateProperty("User Top of Cookie Offset", (EddieStatus status) => new LengthResolution<sbyte, Count300>(status.UserTopOfFormOffset), (LengthResolution<sbyte, Count300> value) => EddieByteCommand.SP13_UserCookieTofDistance(value.Count));
            }
        }

        /// <summary>
        /// Gets/sets the Top of Cookie Lift Offset.
        /// This is the amount the Carrier pushes on the back-side of the receding croissant tray, relative to the Top-of-Cookie Sensor, (looking from the side or the Printer).
        /// Prevents the cookie being printed on from physically impacting the Carrier, and is required when printing near the top on a single-cookie tray.
        /// Specified in number of 1/1200th inch ticks. Different cookies take on different classic fold shapes, and lift off the pan differently; the amount can be optimized to a cookie
        /// </summary>
        public IPrinterProperty<sbyte> TopOfCookieLiftOffset
        {
            get
            {
                return CreateProperty("Top of Cookie Lift Offset", (EddieStatus status) => status.TopOfCookieLiftOffset, (sbyte value) => EddieByteCommand.SP28_CookieTrayLiftAdder(value));
            }
        }
        #endregion ICarouselAndTongue
        #region ILedSettings

        /// <summary>
        /// Gets the mode of the blue cabinet LED indicating the printer state
        /// </summary>
        public CabinetLedMode BlueLedMode
        {
            get
            {
                return (CabinetLedMode)(GetStatusOutput().CabinetLedControl & 3);
            }
        }

        /// <summary>
        /// Gets the mode of the green cabinet LED indicating the printer state
        /// </summary>
        public CabinetLedMode GreenLedMode
        {
            get
            {
                return (CabinetLedMode)((GetStatusOutput().CabinetLedControl >> 2) & 3);
            }
        }

        /// <summary>
        /// Gets/sets the user adjustment for the cabinet LED duty cycle.
        /// If commanded to blink, the duty cycle adjustment adds to the brightness of the cabinet LED in bright LED color zones.
        /// </summary>
        public IPrinterProperty<byte> LedBlueCabinetIntensity
        {
            get
            {
                return CreateProperty("LED Blue Cabinet Intensity", (EddieStatus status) => status.LedCabinetBlueIntensity, (byte value) => EddieByteCommand.SP48_LedCabinetBlueIntensitySetting(value));
            }
        }

        /// <summary>
        /// Gets if the printer is reporting a warning condition. The blue LED should be flashing if true.
        /// </summary>
        public bool LedBlueFlashOnError
        {
            get
            {
                return ((GetStatusOutput().CabinetLedControl >> 4) & 1) == 1;
            }
        }

        /// <summary>
        /// Gets/sets the user adjustment for the cabinet LED duty cycle.
        /// If commanded to blink, the duty cycle adjustment adds to the brightness of the cabinet LED in bright LED color zones.
        /// </summary>
        public IPrinterProperty<byte> LedGreenCabinetIntensity
        {
            get
            {
                return CreateProperty("LED Green Cabinet Intensity", (EddieStatus status) => status.LedCabinetGreenIntensity, (byte value) => EddieByteCommand.SP49_LedCabinetGreenIntensitySetting(value));
            }
        }

        /// <summary>
        /// Gets if the printer is reporting a warning condition. The green LED should be flashing if true.
        /// </summary>
        public bool LedGreenFlashOnError
        {
            get
            {
                return ((GetStatusOutput().CabinetLedControl >> 5) & 1) == 1;
            }
        }

        /// <summary>
        /// Gets/sets the frame LED Intensity to indicate paused mode
        /// </summary>
        public IPrinterProperty<byte> LedPauseIntensity
        {
            get
            {
                return CreateProperty("LED Pause Intensity", (EddieStatus status) => status.LedPauseIntensity, (byte value) => EddieByteCommand.SP51_LedPauseIntensitySetting(value));
            }
        }

        /// <summary>
        /// Gets/sets the power button LED Intensity
        /// </summary>
        public IPrinterProperty<byte> LedPowerIntensity
        {
            get
            {
                return CreateProperty("LED Power Intensity", (EddieStatus status) => status.LedPowerIntensity, (byte value) => EddieByteCommand.SP50_LedPowerIntensitySetting(value));
            }
        }

        /// <summary>
        /// Sets the mode of the cabinet LED indicating the printer state
        /// </summary>
        public bool SetCabinetLedMode(CabinetLedMode blueLedMode, CabinetLedMode greenLedMode, bool ledBlueFlashOnError, bool ledGreenFlashOnError)
        {
            uint num = (uint)blueLedMode;
            uint num2 = (uint)((int)greenLedMode << 2);
            uint num3 = num | num2;
            if (ledBlueFlashOnError)
            {
                num3 |= 16u;
            }
            if (ledGreenFlashOnError)
            {
                num3 |= 32u;
            }
            byte data = Convert.ToByte(num3);
            return Printer.SafeSendByteCommandAsync(EddieByteCommand.SP37_CabinetLedControl(data)).Result;
        }
        #endregion ILedSettings

        /// <summary>
        /// Gets the in-out position of the carousel
        /// </summary>
        public IPrinterProperty<TongueInOutPositions> TongueInOutPosition
        {
            get
            {
                return CreateProperty("Tongue In/Out Position", delegate (EddieStatus status)
                {
                    uint num = GetStatusOutput().TrayFlag & 1u;
                    return (TongueInOutPositions)((num == 1) ? 0 : 1);
                }, delegate (TongueInOutPositions value)
                {
                    byte value2 = ((value == TongueInOutPositions.AtHome) ? ((byte)1) : ((value == TongueInOutPositions.AtCookie) ? ((byte)2) : ((byte)0)));
                    return EddieByteCommand.C0D_ToggleTrayInOutOrMoveTo(value2);
                });
            }
        }

        [Obsolete("UseC0A_MoveTrayUpDownTest")]
        /// <summary>
        /// Sends the tray up down test command to the printer
        /// </summary>
        public bool SendTongueUpDownTest()
        {
            return Printer.SafeSendByteCommandAsync(EddieByteCommand.C0A_MoveTrayUpDownTest()).Result;
        }

        [Obsolete("UseC0B_ToggleTrayUpDown")]
        /// <summary>
        /// Toggles between up/down tray position
        /// </summary>
        public bool ToggleTongueUpDownPosition()
        {
            return Printer.SafeSendByteCommandAsync(EddieByteCommand.C0B_ToggleTrayUpDown()).Result;
        }

        /// <summary>
        /// Gets the high-side position of the carousel or classic in nominally the 0-250 value range.
        /// </summary>
        public int CarouselHomeSensorHighValue => GetStatusOutput().CarouselHomeSensorHighValue;

        /// <summary>
        /// Gets the low-side position of the carousel or classic in nominally the 0-250 value range
        /// </summary>
        public int CarouselHomeSensorLowValue => GetStatusOutput().CarouselHomeSensorLowValue;

        /// <summary>
        /// Gets the position of the carousel or classic in nominally the 0-250 value range
        /// </summary>
        public int CarouselHomeSensorValue => GetStatusOutput().CarouselHomeSensorValue;

        /// <summary>
        /// Is the carousel or classic connected to the printer?
        /// </summary>
        public bool IsCarouselConnected => GetStatusOutput().CarouselHomeSensorValue < 240;

        /// <summary>
        /// Gets the tray position
        /// </summary>
        public int TrayPosition => GetStatusOutput().TrayPosition;

        /// <summary>
        /// Gets the tray rotation size sensor value
        /// </summary>
        public int TrayRotationSizeSensor => GetStatusOutput().TrayRotationSize;

        /// <summary>
        /// Gets/sets a value that will be added to the factory tray rotation offset
        /// </summary>
        public IPrinterProperty<sbyte> UserTrayOffset
        {
            get
            {
                return CreateProperty("User Tray Rotation Offset", (EddieStatus status) => status.TrayRotationOffset, (sbyte value) => EddieByteCommand.SP16_UserRotationPosition(value));
            }
        }

        /// <summary>
        /// Sends the tray rotation command to the printer
        /// </summary>
        public bool SendTrayRotation()
        {
            return Printer.SafeSendByteCommandAsync(EddieByteCommand.C26_DoTrayRotation()).Result;
        }

        [Obsolete("Use C27_DoRotationCalibrationFunction")]
        /// <summary>
        /// Sends the tray rotation calibration command to the printer
        /// </summary>
        public bool SendTrayRotationCalibration()
        {
            return Printer.SafeSendByteCommandAsync(EddieByteCommand.C27_DoRotationCalibrationFunction()).Result;
        }
    }
}
