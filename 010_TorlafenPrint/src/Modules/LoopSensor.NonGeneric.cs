/*
 * Exposes loop sensor calibration readings and a calibrate action. Each property reads the
 * injected status object on every access, and the action builds its command from the injected
 * command set and passes it to the connection.
 */
using System;
using Torlafen.Print.Connection;
using Torlafen.Print.Connection.Commands;
using Torlafen.Print.Connection.Status;

namespace Torlafen.Print.Modules
{
    public class LoopSensor : ILoopSensor
    {
        internal LoopSensor(ILoopSensorStatus status,
                            ILoopSensorCommands commands,
                            ISendCommands connection)
        {
            Status = status;
            Connection = connection;
            Commands = commands;
        }

        private ILoopSensorCommands Commands { get; }

        private ISendCommands Connection { get; }

        private ILoopSensorStatus Status { get; }

        #region ILoopSensor

        /// <summary>
        /// Nothing is cached here, so these values are only as current as the status object behind
        /// them.
        /// </summary>
        public Int32 MaxLoopCalibration => Status.MaxLoopCalibration;

        public Int32 MidLoopCalibration => Status.MidLoopCalibration;

        public Int32 MinLoopCalibration => Status.MinLoopCalibration;

        /// <summary>
        /// Returns the connection's send result. True means the command was accepted for sending,
        /// not that calibration finished.
        /// </summary>
        public Boolean CalibrateLoop()
        {
            return Connection.SendCommand(Commands.LoopCalibrationCommand());
        }

        #endregion
    }
}
