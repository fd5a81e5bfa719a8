using System;
using System.Diagnostics.CodeAnalysis;
using Torlafen.Common.Units;
using Torlafen.Print.Connection;
using Torlafen.Print.Connection.Commands;
using Torlafen.Print.Connection.Status;

namespace Torlafen.Print.Modules
{
    [SuppressMessage("ReSharper", "UnusedMember.Global")]
    public class XyCutter : IXyCutter
    {
        internal XyCutter(IXyCutterStatus status,
                          IXyCutterCommands commands,
                          ISendCommands connection)
        {
            Status = status;
            Commands = commands;
            Connection = connection;
        }

        private IXyCutterCommands Commands { get; }

        private ISendCommands Connection { get; }

        private IXyCutterStatus Status { get; }

        /// <summary>
        ///     Whether or not a cut command should be aborted if the cover is open, currently
        ///     only available for modern Gen2 printers.
        /// </summary>
        public Boolean AbortCutOnCoverOpen => Status.AbortCutOnCoverOpenSet;

        public Int32 AdjustmentFactor => Status.XyCutterAdjustmentFactor;

        /// <summary>
        ///     Machine unit value. Where high values result in softer presses and
        ///     low values result in crispier more substantial presses. Available on only older models
        ///     (TORLAFEN5, Gen1, Gen2).
        /// </summary>
        public Int32 CuttingPressure => Status.CuttingPressure;

        public Int32 FactoryCutterOffset => Status.FactoryCutterOffset;

        public Int32 FactoryHorizontalOffset => Status.FactoryHorizontalOffset;

        public Int32 ForwardPressureOffset => Status.ForwardPressureOffset;

        public Int32 HpglHorizontalOffset => Status.HpglHorizontalOffset;

        public Int32 HpglVerticalOffset => Status.HpglVerticalOffset;

        public Int32 LeftToRightPressureOffset => Status.LeftToRightPressureOffset;

        public Int32 ReversePressureOffset => Status.ReversePressureOffset;

        public Int32 RightToLeftPressureOffset => Status.RightToLeftPressureOffset;

        public Boolean SideCutEnabled => Status.HasSideCutSetting && Status.SideCutSet;

        public Int32 UserAdjustmentFactor => Status.UserXyCutterAdjustFactor;

        public Double UserCutterOffset => TransformFromMachine(Status.UserCutterOffset);

        /// <summary>
        ///     Same as <see cref="CuttingPressure" /> except that changes to this take effect immediately
        ///     without a full alignment.
        /// </summary>
        public Int32 UserCuttingPressure => Status.UserCuttingPressure;

        public Double UserHorizontalOffset => TransformFromMachine(Status.UserHorizontalOffset);

        public Boolean SetAbortCutOnCoverOpen(Boolean value)
        {
            return Connection.SendCommand(Commands.SetAbortCutOnCoverOpenCommand(value));
        }

        /// <summary>
        ///     Machine units between negative (-) 127 and positive 127.
        ///     Setting to value outside this range will result in exception.
        /// </summary>
        /// <param name="adjustmentFactor">Machine</param>
        /// <exception cref="ArgumentException">Thrown when setting an aggressive value outside of supported range.</exception>
        /// <exception cref="OverflowException">unable to cast to signed 8 bit integer.</exception>
        public Boolean SetAdjustmentFactor(Int32 adjustmentFactor)
        {
            if (adjustmentFactor < -127 || adjustmentFactor > 127)
            {
                // ReSharper disable once NotResolvedInText
                throw new ArgumentException("Pressure must be between -127 and 127");
            }

            return Connection.SendCommand(Commands.SetXyCuttingAdjustmentFactorCommand(Convert.ToSByte(adjustmentFactor)));
        }

        /// <summary>
        ///     Machine units between 1 and 10. Machine unit value. Where high values result in softer presses and
        ///     low values result in crispier more substantial presses. Available on only older models
        ///     (TORLAFEN5, Gen1, Gen2).
        ///     This is reset upon alignment.
        /// </summary>
        /// <param name="pressure"></param>
        /// <exception cref="OverflowException">unable to cast to unsigned 8 bit integer.</exception>
        public Boolean SetCuttingPressure(Int32 pressure)
        {
            return Connection.SendCommand(Commands.SetCuttingPressureCommand(Convert.ToByte(pressure)));
        }

        public Boolean SetFactoryCutterOffset(Int32 cutterOffset)
        {
            return Connection.SendCommand(Commands.SetFactoryCutterOffset(Convert.ToUInt16(cutterOffset)));
        }

        public Boolean SetFactoryHorizontalOffset(Int32 horizontalOffset)
        {
            return Connection.SendCommand(Commands.SetFactoryHorizontalOffset(Convert.ToUInt16(horizontalOffset)));
        }

        public Boolean SetForwardPressureOffset(Int32 pressure)
        {
            return Connection.SendCommand(Commands.SetForwardPressureOffsetCommand(Convert.ToSByte(pressure)));
        }

        public Boolean SetHpglHorizontalOffset(Int32 horizontalOffset)
        {
            return Connection.SendCommand(Commands.SetHpglHorizontalOffsetCommand(Convert.ToSByte(horizontalOffset)));
        }

        public Boolean SetHpglVerticalOffset(Int32 verticalOffset)
        {
            return Connection.SendCommand(Commands.SetHpglVerticalOffsetCommand(Convert.ToSByte(verticalOffset)));
        }

        public Boolean SetLeftToRightPressureOffset(Int32 pressure)
        {
            return Connection.SendCommand(Commands.SetLeftToRightPressureOffsetCommand(Convert.ToSByte(pressure)));
        }

        public Boolean SetReversePressureOffset(Int32 pressure)
        {
            return Connection.SendCommand(Commands.SetReversePressureOffsetCommand(Convert.ToSByte(pressure)));
        }

        public Boolean SetRightToLeftPressureOffset(Int32 pressure)
        {
            return Connection.SendCommand(Commands.SetRightToLeftPressureOffsetCommand(Convert.ToSByte(pressure)));
        }

        public Boolean SetSideCutEnabled(Boolean value)
        {
            if (!Status.HasSideCutSetting) return false;

            return Connection.SendCommand(Commands.SetSideCutEnabledCommand(value));
        }

        /// <summary>
        ///     Machine units between negative (-) 64 and positive 64.
        /// </summary>
        public Boolean SetUserAdjustmentFactor(Int32 adjustmentFactor)
        {
            const Int32 maxValue = 64;
            if (adjustmentFactor > maxValue || adjustmentFactor < maxValue * -1)
                throw new ArgumentException($"User XY Adjust Factor must be between {maxValue * -1} and {maxValue}");
            return Connection.SendCommand(Commands.SetUserXyCutAdjustFactorCommand(Convert.ToSByte(adjustmentFactor)));
        }

        public Boolean SetUserCutterOffset(Double cutterOffset)
        {
            var cutterPos = TransformToMachine(cutterOffset);
            return Connection.SendCommand(Commands.SetUserCutterOffset(Convert.ToSByte(cutterPos)));
        }

        /// <summary>
        ///     Machine unit value. Where high values result in softer presses and
        ///     low values result in crispier more substantial presses. Available on only older models
        ///     (TORLAFEN5, Gen1, Gen2).
        /// </summary>
        /// <param name="pressure"></param>
        /// <exception cref="OverflowException">unable to cast to signed 8 bit integer.</exception>
        public Boolean SetUserCuttingPressure(Int32 pressure)
        {
            return Connection.SendCommand(Commands.SetUserCuttingPressure(Convert.ToSByte(pressure)));
        }

        public Boolean SetUserHorizontalOffset(Double horizontalOffset)
        {
            var horizontal = TransformToMachine(horizontalOffset);
            return Connection.SendCommand(Commands.SetUserHorizontalOffset(Convert.ToSByte(horizontal)));
        }

        public Boolean StartKnifeDownCalibration()
        {
            return Connection.SendCommand(Commands.KnifeDownCalibrationCommand());
        }

        private static Double TransformFromMachine(Int32 value)
        {
            var print = UnitConversions.ConvertFromPixels(value, DistanceUnit.Inches, 300);
            const Int32 roundTo = 1;
            return Math.Round(print, roundTo);
        }

        private static Int32 TransformToMachine(Double value)
        {
            var machine = UnitConversions.ConvertToPixels(value, DistanceUnit.Inches, 300);
            const Int32 decimals = 0;
            return (Int32) Math.Round(machine, decimals);
        }
    }
}
