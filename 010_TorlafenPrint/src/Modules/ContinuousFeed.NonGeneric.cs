/*
 * Reads the strip size from the status cutter margin, converted from counts at 300 per unit. It
 * changes the size by range-checking the value, converting it back to a byte count and sending the
 * strip size command.
 */
using Torlafen.Common.Units;
using Torlafen.Print.Connection;
using Torlafen.Print.Connection.Commands;
using System;

namespace Torlafen.Print.Modules
{
    public class ContinuousFeed
    {
        internal ContinuousFeed(Connection.Status.IContinuousFeedStatus status, IContinuousFeedCommands commands, ISendCommands connection)
        {
            Status = status;
            Command = commands;
            Connection = connection;
        }

        private IContinuousFeedCommands Command { get; }

        private ISendCommands Connection { get; }

        private Connection.Status.IContinuousFeedStatus Status { get; }

        public double StripSize => UnitHelper.ToUnits(Status.CutterMargin, 300);

        public bool SetStripSize(double stripSize)
        {
            // The bounds 0.1 and 0.2 are themselves accepted, because only values strictly outside
            // them throw.
            if (stripSize > 0.2)
                throw new ArgumentException($"Strip size must be less than .2");
            if (stripSize < 0.1)
                throw new ArgumentException($"Strip size must be greater than .1");

            // Convert.ToByte rounds the converted double to the nearest integer and throws
            // OverflowException outside 0..255.
            var pixelNumber = Convert.ToByte(UnitHelper.FromUnits(stripSize, 300));
            return Connection.SendCommand(Command.StripSize(pixelNumber));
        }
    }
}
