/*
 * Reads the horizontal and vertical feed-rate calibration values from status and sets each one by
 * sending a command. Neither setter checks the range or compares with the current value, and each
 * returns the send result.
 */
using Torlafen.Print.Connection;
using Torlafen.Print.Connection.Commands;
using Torlafen.Print.Connection.Status;

namespace Torlafen.Print.Modules
{
    public class FeedRateCalibration
    {
        internal FeedRateCalibration(IFrhhStatus status, IFrhhCommands commands, ISendCommands connection)
        {
            Status = status;
            Commands = commands;
            Connection = connection;
        }

        private IFrhhCommands Commands { get; }

        private ISendCommands Connection { get; }

        private IFrhhStatus Status { get; }

        public int Horizontal => Status.FrhhHorizontal;

        public int Vertical => Status.FrhhVertical;

        public bool SetHorizontal(int frhhValue)
        {
            return Connection.SendCommand(Commands.SetHorizontalFrhhCommand(frhhValue));
        }

        public bool SetVertical(int frhhValue)
        {
            return Connection.SendCommand(Commands.SetVerticalFrhhCommand(frhhValue));
        }
    }
}
