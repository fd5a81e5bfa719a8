/*
 * Exposes the top-of-form sensor calibration, high and low readings, and mode from the label feed
 * status. It changes the mode by sending a command, but only when the mode differs from the
 * current one.
 */
using System;
using Torlafen.Print.Connection;
using Torlafen.Print.Connection.Commands;
using Torlafen.Print.Connection.Status;

namespace Torlafen.Print.Modules
{
    public class LabelSensor
    {
        internal LabelSensor(ILabelFeedStatus status,
                             ILabelFeedCommands commands,
                             ISendCommands connection)
        {
            Status = status;
            Connection = connection;
            Commands = commands;
        }

        private ILabelFeedCommands Commands { get; }

        private ISendCommands Connection { get; }

        private ILabelFeedStatus Status { get; }

        #region ILabelSensor

        public Int32 TofSensorCalibration => Status.TOFSensorCalibration;

        public Int32 TopOfFormSensorHigh => Status.TopOfFormSensorHigh;

        public Int32 TopOfFormSensorLow => Status.TopOfFormSensorLow;

        public TopOfFormSensorMode TopOfFormSensorMode => Status.TOFSensorMode;

        public Boolean SetTopOfFormSensorMode(TopOfFormSensorMode tofSensorSelect)
        {
            // When the requested mode equals the mode in status, the method returns true without
            // sending, so callers see success either way.
            if (tofSensorSelect == Status.TOFSensorMode) return true;

            return Connection.SendCommand(Commands.TopOfFormCommand(tofSensorSelect));
        }

        #endregion
    }
}
