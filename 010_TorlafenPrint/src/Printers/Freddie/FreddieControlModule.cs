/*
 * Controls the extruder, scan sensor, motors, carousel and valve of the device given as parent.
 * Every reading goes through GetStatus, which returns the combined status cache, so values are
 * only as fresh as the last update published there. Commands are sent through the parent's device
 * interface. Move commands are wrapped in a result monitor that checks the reported XYZ position,
 * while the other commands return the send task directly. Setting properties pair a StatusA field
 * with the command that writes it. StatusB updates recompute RemainingVolume whenever the extruder
 * reports being at pressure.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using UnitsNet;
using Torlafen.Common.Logging;
using Torlafen.Print.PrinterDefinitions.Freddie;
using Torlafen.Print.Cache;
using Torlafen.Print.Utilities;
using Torlafen.Print.DeviceInterface;
using Optional;

namespace Torlafen.Print.Printers.Freddie
{
    public class FreddieControlModule
    {
        public const int ExtruderPositionDivider = 8;
        public const int MovementBottom = 470256;
        public const double PressureRatio = 0.05526315789473684;

        public FreddieControlModule(IFreddieDevice parent, ITrace trace)
        {
            Parent = parent;
            Trace = trace;
            // Must run before the StatusB subscription below, because EvaluateRemainingVolume
            // multiplies by TubeArea.
            InitializeTubeConstants();

            // The handler reads the combined cache, which reflects this StatusB update only if the
            // combiner's own StatusB handler has already run.
            parent.StatusCache.StatusBCache.ValueUpdated += OnStatusBUpdated;
        }

        public IFreddieDevice Parent { get; }
        public ITrace Trace { get; }

        public FreddieCombinedStatus GetStatus()
        {
            return Parent.StatusCache.CombinedCache.Value;
        }

        public LengthResolution<int, Count76300> CurrentExtruderPosition
        {
            get
            {
                var status = GetStatus();
                // The raw position is multiplied by 8 and subtracted from MovementBottom, so a
                // larger raw position gives a shorter length. Example: raw 10000 becomes 80000,
                // giving 470256 - 80000 = 390256 counts.
                var steppedPosition = status.StatusB.CurrentExtruderPosition * ExtruderPositionDivider;
                var tubeLength = MovementBottom - steppedPosition;
                return new LengthResolution<int, Count76300>(tubeLength);
            }
        }

        /// <summary>
        /// Uses UnitsNet arithmetic: a Force divided by an Area yields a Pressure.
        /// </summary>
        public Pressure CurrentPressure
        {
            get
            {
                var status = GetStatus();
                var weightSensorReading = status.StatusB.WeightSensorOutputValue;
                // The weight reading times PressureRatio is taken as pounds-force and then divided
                // by the tube area. Example: a reading of 1900 gives 105 lbf, spread over about
                // 35.26 cm² of tube.
                var pounds = Force.FromPoundsForce(weightSensorReading * PressureRatio);
                var poundsPerSquareInch = pounds / TubeArea;
                return poundsPerSquareInch;
            }
        }

        /// <summary>
        /// Keeps its last computed value while the extruder is not at pressure, and is zero until
        /// the first at-pressure update.
        /// </summary>
        public Volume RemainingVolume { get; private set; }
        public Area TubeArea { get; private set; }
        public Length TubeDiameter { get; private set; }

        public Task<bool> GoToPressure()
        {
            // Checked first so the toggle command is not sent when the extruder is already at
            // pressure. In that case the returned task completes with true without contacting the
            // device.
            if (IsAtPressure())
            {
                Trace.Info("Freddie is already at pressure");
                return Task.FromResult(true);
            }

            Trace.Info("Sending Go To Pressure Command");
            return TogglePressure();
        }

        public bool IsAtPressure()
        {
            var status = GetStatus();
            var extruderStatus = status.StatusB.ExtruderStatus;
            var extruderMotorStatus = status.StatusB.ExtruderMotorStatus;
            var targetWeightSensorOutputValue = status.StatusB.TargetWeightSensorOutputValue;
            var weightSensorOutputValue = status.StatusB.WeightSensorOutputValue;

            // First case: the device itself flags the pressure target as reached.
            var isAtPressure1 = extruderStatus.HasFlag(ExtruderStatus_Freddie.AtPressureTarget);

            // Pressure sensor data is out of sync,
            // check if motor stopped first
            // this tolerance chosen empirically
            var isAtPressure2 = extruderMotorStatus.HasFlag(ExtruderMotorStatus_Freddie.ExtruderMotorIsLockedIntoPosition) &&
                (targetWeightSensorOutputValue - weightSensorOutputValue) < 80;

            // either case is acceptable
            return isAtPressure1 || isAtPressure2;
        }

        /// <summary>
        /// Like the pressure commands, this returns the bare send task with no position monitor
        /// attached.
        /// </summary>
        public Task<bool> SendPlungerHome()
        {
            Trace.Info("Sending Plunger Home Command");
            return Parent.DeviceInterface.SafeSendByteCommandAsync(FreddieByteCommand.PlungerHomeCommand());
        }

        /// <summary>
        /// Sends the toggle unconditionally. GoToPressure is the variant that checks the current
        /// state first.
        /// </summary>
        public Task<bool> TogglePressure()
        {
            return Parent.DeviceInterface.SafeSendByteCommandAsync(FreddieByteCommand.PlungerTogglePressureCommand());
        }

        private void EvaluateRemainingVolume()
        {
            // Volume is recomputed only when at pressure, as tube area times the current extruder
            // length. Readings taken while pressure is still building leave the previous value in
            // place.
            if (IsAtPressure())
            {
                RemainingVolume = TubeArea * CurrentExtruderPosition.Length;
            }
        }

        private void InitializeTubeConstants()
        {
            TubeDiameter = Length.FromCentimeters(6.7);
            // Circle area is πd²/4, so a 6.7 cm diameter gives about 35.26 cm².
            TubeArea = (Math.PI * TubeDiameter * TubeDiameter) / 4;
        }
        #region scan
        public LengthResolution<ushort, Count1000> ReportedCookieHeight
        {
            get
            {
                var status = GetStatus();
                var cookieheight = status.StatusB.CookieHeight;
                // Wraps the raw StatusB cookie height without any conversion of its own.
                return new LengthResolution<ushort, Count1000>(cookieheight);
            }
        }

        public Option<Length, string> ScanHeight
        {
            get
            {
                var calDump = Parent.StatusCache.ScanCalibrationDumpCache;
                var dump = Parent.StatusCache.ScanDumpCache;
                // Calibration is checked before the scan dump, so when both are missing the reason
                // given is the missing calibration.
                if (!calDump.HasValue)
                {
                    return Option.None<Length, string>("Missing Calibration Dump");
                }

                if (!dump.HasValue)
                {
                    return Option.None<Length, string>("Missing Scan Dump");
                }

                var calibrationData = Parent.StatusCache.ScanCalibrationDumpCache.Value;
                var dumpData = Parent.StatusCache.ScanDumpCache.Value;

                // Both caches can hold values while the dump itself still reports that no scan
                // data was available.
                if (!dumpData.IsScanDumpAvailable)
                {
                    return Option.None<Length, string>("No scan data was available");
                }

                return dumpData.GetMaximumHeight(calibrationData).Some<Length, string>();
            }
        }

        /// <summary>
        /// Each access builds a new property object. It reads the StatusA field from the combined
        /// status and uses the given command factory to write the setting.
        /// </summary>
        public IPrinterProperty<ushort> ZSensorHeightOffset => new PrinterProperty<FreddieCombinedStatus, FreddieByteCommand, ushort>("Z Sensor Height Offset",
                printer: Parent.DeviceInterface,
                getValue: status => status.StatusA.ZSensorOffsetForZTracking,
                getCommand: FreddieByteCommand.EE30_ZSensorExtrusionPositionAdder,
                trace: Trace);


        public Task<bool> RequestScanCalibrationDumpAsync()
        {
            // This only sends the request. ScanHeight reads the dump caches and never sends
            // anything itself.
            Trace.Info("Sending Scan Calibration Dump Command");
            return Parent.DeviceInterface.SafeSendByteCommandAsync(FreddieByteCommand.ZSensorScanCalibrationDumpCommand());
        }


        public Task<bool> RequestScanDumpAsync()
        {
            Trace.Info("Sending Scan Dump Command");
            return Parent.DeviceInterface.SafeSendByteCommandAsync(FreddieByteCommand.ZSensorScanDumpCommand());
        }


        public Task<bool> SendZSensorCalibration()
        {
            Trace.Info("Sending Z Sensor Calibration Command");
            return Parent.DeviceInterface.SafeSendByteCommandAsync(FreddieByteCommand.ZSensorCalibrationCommand());
        }

        #endregion

        #region settings
        //motor settings
        public IPrinterProperty<byte> XMotorMaxPwm => new PrinterProperty<FreddieCombinedStatus, FreddieByteCommand, byte>("PWM X Max",
        printer: Parent.DeviceInterface,
        getValue: status => status.StatusA.XMotorMaxPwm,
        getCommand: FreddieByteCommand.EE09_XMotorMaxPWM,
        trace: Trace);

        /// <summary>
        /// Like XMotorMaxPwm above, each PWM limit pairs one StatusA byte with its own command
        /// factory.
        /// </summary>
        public IPrinterProperty<byte> XMotorMinPwm => new PrinterProperty<FreddieCombinedStatus, FreddieByteCommand, byte>("PWM X Min",
        printer: Parent.DeviceInterface,
        getValue: status => status.StatusA.XMotorMinPwm,
        getCommand: FreddieByteCommand.EE12_XMotorMinPWM,
        trace: Trace);
        public IPrinterProperty<byte> YMotorMaxPwm => new PrinterProperty<FreddieCombinedStatus, FreddieByteCommand, byte>("PWM Y Max",
        printer: Parent.DeviceInterface,
        getValue: status => status.StatusA.YMotorMaxPwm,
        getCommand: FreddieByteCommand.EE10_YMotorMaxPWM,
        trace: Trace);
        public IPrinterProperty<byte> YMotorMinPwm => new PrinterProperty<FreddieCombinedStatus, FreddieByteCommand, byte>("PWM Y Min",
        printer: Parent.DeviceInterface,
        getValue: status => status.StatusA.YMotorMinPwm,
        getCommand: FreddieByteCommand.EE13_YMotorMinPWM,
        trace: Trace);
        public IPrinterProperty<byte> ZMotorMaxPwm => new PrinterProperty<FreddieCombinedStatus, FreddieByteCommand, byte>("PWM Z Max",
        printer: Parent.DeviceInterface,
        getValue: status => status.StatusA.ZMotorMaxPwm,
        getCommand: FreddieByteCommand.EE11_ZMotorMaxPWM,
        trace: Trace);
        public IPrinterProperty<byte> ZMotorMinPwm => new PrinterProperty<FreddieCombinedStatus, FreddieByteCommand, byte>("PWM Z Min",
        printer: Parent.DeviceInterface,
        getValue: status => status.StatusA.ZMotorMinPwm,
        getCommand: FreddieByteCommand.EE14_ZMotorMinPWM,
        trace: Trace);
        #endregion

        #region calibration

        /// <summary>
        /// Determines if Freddie is idle.
        /// </summary>
        /// <returns>
        /// True if X/Y Position tolerances should be evaluated
        /// to determine Idle state.
        /// 
        /// False if the device is definitely not idle.
        /// </returns>
        public bool GetIsIdle()
        {
            return Parent.CurrentState == SystemStatus.Idle;
        }

        public bool IsAtCameraPosition()
        {
            var status = GetStatus().StatusA;
            // Targets the camera offsets stored in StatusA. Z is passed as null, so it is not
            // checked.
            return IsAtPosition(status.XMotorCameraOffsetPosition, status.YMotorCameraOffsetPosition, null);
        }

        /// <summary>
        /// Determines if the XYZ engine is at the desired position
        /// </summary>
        /// <param name="x">Desired X Position</param>
        /// <param name="y">Desired Y Position</param>
        /// <param name="z">Desired Z Position</param>
        public bool IsAtPosition(ushort? x, ushort? y, ushort? z)
        {
            // A device that is not idle counts as not being at any position, even if its
            // coordinates match.
            if (!GetIsIdle())
            {
                return false;
            }
            var xyzpos = GetStatus().StatusB;

            ushort CurrentX = xyzpos.XyzEngineXPosition;
            ushort CurrentY = xyzpos.XyzEngineYPosition;
            ushort CurrentZ = xyzpos.XyzEngineZPosition;

            // Null axes are skipped, so with all three null the result is true whenever the device
            // is idle. Each given axis must be within 3 counts: current 1000 against target 1003
            // passes, while 1004 fails.
            if (x != null)
            {
                if (!IsWithin(x: CurrentX, target: x.Value, tolerance: 3))
                {
                    return false;
                }
            }
            if (y != null)
            {
                if (!IsWithin(x: CurrentY, target: y.Value, tolerance: 3))
                {
                    return false;
                }
            }
            if (z != null)
            {
                if (!IsWithin(x: CurrentZ, target: z.Value, tolerance: 3))
                {
                    return false;
                }
            }
            return true;
        }

        public bool IsWithin(ushort x, ushort target, ushort tolerance)
        {
            // The ushort operands are promoted to int before the subtraction, so 5 - 10 gives -5
            // and then 5, rather than wrapping around.
            return Math.Abs(x - target) <= tolerance;
        }

        public Task<CommandResultMonitor> SendMoveToCameraPosition()
        {
            Trace.Info("Sending Move To Camera Position Command");
            // The monitor is given IsAtCameraPosition as its check. That method reads the camera
            // offsets and the current position afresh on every call.
            return Parent.DeviceInterface
                .SafeSendByteCommandAsync(FreddieByteCommand.MoveToCameraPositionCommand())
                .MonitorResult(Parent, () => IsAtCameraPosition());
        }

        public Task<CommandResultMonitor> SendXMove(LengthResolution<ushort, Count1000> xPosition)
        {
            Trace.Info($"Moving to X Position [Position: {xPosition.Length.Inches}]");
            // The same Count is sent to the device and used in the position check, so the
            // comparison is in the device's raw counts, not in inches.
            return Parent.DeviceInterface
                .SafeSendByteCommandAsync(FreddieByteCommand.MotorXMoveCommand(xPosition.Count))
                .MonitorResult(Parent, () => IsAtPosition(x: xPosition.Count, y: null, z: null));
        }
        public Task<CommandResultMonitor> SendYMove(LengthResolution<ushort, Count1000> yPosition)
        {
            Trace.Info($"Moving to Y Position [Position: {yPosition.Length.Inches}]");
            return Parent.DeviceInterface
                .SafeSendByteCommandAsync(FreddieByteCommand.MotorYMoveCommand(yPosition.Count))
                .MonitorResult(Parent, () => IsAtPosition(x: null, y: yPosition.Count, z: null));
        }
        public Task<CommandResultMonitor> SendZMove(LengthResolution<ushort, Count1000> zPosition)
        {
            Trace.Info($"Moving to Z Position [Position: {zPosition}]");
            // Logs the position object itself rather than its inches value, unlike the X and Y
            // moves.
            return Parent.DeviceInterface
                .SafeSendByteCommandAsync(FreddieByteCommand.MotorZMoveCommand(zPosition.Count))
                .MonitorResult(Parent, () => IsAtPosition(x: null, y: null, z: zPosition.Count));
        }
        #endregion

        #region carousel
        /// <summary>
        /// Each carousel setting is read from StatusA and written through its own command factory,
        /// with a new property object built on every access.
        /// </summary>
        public IPrinterProperty<ushort> CarouselPickPositionX => new PrinterProperty<FreddieCombinedStatus, FreddieByteCommand, ushort>("Carousel Pick Position X",
        printer: Parent.DeviceInterface,
        getValue: status => status.StatusA.XCarouselPickPosition,
        getCommand: FreddieByteCommand.EE31_TrayPickXOutPickPosition,
        trace: Trace);

        public IPrinterProperty<ushort> CarouselPickPositionY => new PrinterProperty<FreddieCombinedStatus, FreddieByteCommand, ushort>("Carousel Pick Position Y",
        printer: Parent.DeviceInterface,
        getValue: status => status.StatusA.YCarouselPickPosition,
        getCommand: FreddieByteCommand.EE29_TrayPickYOutPickPosition,
        trace: Trace);
        public IPrinterProperty<ushort> CarouselPickPositionZ => new PrinterProperty<FreddieCombinedStatus, FreddieByteCommand, ushort>("Carousel Pick Position Z",
        printer: Parent.DeviceInterface,
        getValue: status => status.StatusA.ZPositionPickPosition,
        getCommand: FreddieByteCommand.EE26_ZPositionPickHeight,
        trace: Trace);
        public IPrinterProperty<byte> CarouselRotationOffset => new PrinterProperty<FreddieCombinedStatus, FreddieByteCommand, byte>("Carousel Rotation Offset",
        printer: Parent.DeviceInterface,
        getValue: status => status.StatusA.CarouselOffset,
        getCommand: FreddieByteCommand.EE23_CarouselOffset,
        trace: Trace);
        public IPrinterProperty<ushort> CarouselSpeed => new PrinterProperty<FreddieCombinedStatus, FreddieByteCommand, ushort>("Carousel Speed",
        printer: Parent.DeviceInterface,
        getValue: status => status.StatusA.CarouselSpeed,
        getCommand: FreddieByteCommand.EE20_CarouselSpeed,
        trace: Trace);
        /// <summary>
        /// Built with the internal constructor, so the status byte is wrapped without the Parse
        /// check and may hold a count other than 3, 6 or 12.
        /// </summary>
        public IPrinterProperty<FreddieCarouselPositionCount> EnabledCarouselPositions => new PrinterProperty<FreddieCombinedStatus, FreddieByteCommand, FreddieCarouselPositionCount>("Enabled Carousel Positions",
        printer: Parent.DeviceInterface,
        getValue: status => new FreddieCarouselPositionCount(status.StatusA.NumberOfCookieTrayPositions),
        getCommand: value => FreddieByteCommand.EE24_CarouselPositions(value),
        trace: Trace);

        #region commands
        public Task<bool> SendCarouselCalibration()
        {
            Trace.Info("Sending Carousel Calibration Command");
            return Parent.DeviceInterface.SafeSendByteCommandAsync(FreddieByteCommand.CarouselCalibrationCommand());
        }
        public Task<bool> SendCarouselMove(CarouselMovements movement)
        {
            Trace.Info("Sending Carousel Move Command");
            // The enum's numeric value is sent as the command byte, so changing the
            // CarouselMovements values changes what the device receives.
            byte byteValue = (byte)movement;
            return Parent.DeviceInterface.SafeSendByteCommandAsync(FreddieByteCommand.CarouselMoveCommand(byteValue));
        }
        public Task<bool> SendLoadCookie()
        {
            Trace.Info("Sending Load Cookie Command");
            return Parent.DeviceInterface.SafeSendByteCommandAsync(FreddieByteCommand.LoadCookieCommand());
        }
        #endregion
        #endregion

        #region Valve
        /// <summary>
        /// The valve offsets are signed bytes, unlike the unsigned settings above.
        /// </summary>
        public IPrinterProperty<sbyte> ValveBigOffset => new PrinterProperty<FreddieCombinedStatus, FreddieByteCommand, sbyte>("Valve Big Offset",
        printer: Parent.DeviceInterface,
        getValue: status => status.StatusA.BigValveOffset,
        getCommand: FreddieByteCommand.EE16_ValveBigOffset,
        trace: Trace);

        public IPrinterProperty<sbyte> ValveSmallOffset => new PrinterProperty<FreddieCombinedStatus, FreddieByteCommand, sbyte>("Valve Small Offset",
        printer: Parent.DeviceInterface,
        getValue: status => status.StatusA.SmallValveOffset,
        getCommand: FreddieByteCommand.EE15_ValveSmallOffset,
        trace: Trace);

        public IPrinterProperty<ushort> ValveSpeed => new PrinterProperty<FreddieCombinedStatus, FreddieByteCommand, ushort>("Valve Speed",
        printer: Parent.DeviceInterface,
        getValue: status => status.StatusA.ValveMovingSpeed,
        getCommand: FreddieByteCommand.EE17_ValveSpeed,
        trace: Trace);

        public FreddieValvePositions ValvePosition
        {
            get
            {
                var status = GetStatus();
                // Any character other than H, S or B is reported as Closed, so an unknown valve
                // status cannot be told apart from a closed valve.
                return status.StatusB.ValveStatus switch
                {
                    'H' => FreddieValvePositions.Closed,
                    'S' => FreddieValvePositions.Small,
                    'B' => FreddieValvePositions.Big,
                    _ => FreddieValvePositions.Closed
                };
            }
        }
        public Task<bool> SendMoveValveTo(FreddieValvePositions position)
        {
            Trace.Info("Sending Move Valve To Command");
            // As with carousel moves, the enum's numeric value is sent, so FreddieValvePositions
            // values are tied to the command byte.
            var byteValue = (byte)position;
            return Parent.DeviceInterface.SafeSendByteCommandAsync(FreddieByteCommand.ValveMoveCommand(byteValue));
        }
        #endregion

        private void OnStatusBUpdated(object sender, FreddieStatusB e)
        {
            // Runs on every StatusB update. When the extruder is not at pressure, nothing changes.
            EvaluateRemainingVolume();
        }
    }
}
