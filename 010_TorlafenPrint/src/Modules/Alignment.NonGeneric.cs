/*
 * Reads printer alignment offsets from a status source and changes them by building commands and
 * sending them over a connection. Every getter reads the status object again on each access, so it
 * returns whatever the status holds at that moment. User offsets come back as raw signed counts
 * wrapped in LengthResolution<sbyte, Count300>, and the user setters send that raw count back.
 * Factory setters first compare the request with the current factory value and report success
 * without sending when they match. User setters send every time. Each setter returns the
 * connection's send result.
 */
using Torlafen.Common.Units;
using Torlafen.Print.Connection;
using Torlafen.Print.Connection.Commands;
using Torlafen.Print.Connection.Status;
using System;

namespace Torlafen.Print.Modules
{
    public class Alignment
    {
        /// <summary>
        /// The collaborators are stored without null checks, so a null argument only fails when a
        /// member first uses it.
        /// </summary>
        internal Alignment(IAlignmentStatus status, IAlignmentCommands commands, ISendCommands connection)
        {
            Status = status;
            Commands = commands;
            Connection = connection;
        }

        private IAlignmentCommands Commands { get; }

        private ISendCommands Connection { get; }

        private IAlignmentStatus Status { get; }

        public int FactoryHorizontalOffset => Status.FactoryHorzOffset;

        public int FactoryTopOfFormOffset => Status.FactoryTOFOffset;

        /// <summary>
        /// A new wrapper is built on each read from the current status count, so it is never a
        /// cached snapshot.
        /// </summary>
        public LengthResolution<sbyte, Count300> UserCutterOffset => new LengthResolution<sbyte, Count300>(Status.CutterOffset);

        public LengthResolution<sbyte, Count300> UserHorizontalOffset
            => new LengthResolution<sbyte, Count300>(Status.HorzOffset);

        public LengthResolution<sbyte, Count300> UserPresentOffset
            => new LengthResolution<sbyte, Count300>(Status.PresentOffset);

        public LengthResolution<sbyte, Count300> UserTopOfFormOffset
            => new LengthResolution<sbyte, Count300>(Status.TOFOffset);

        public int FactoryCutterOffset => Status.FactoryCutterOffset;

        public int FactoryPresentOffset => Status.FactoryPresentOffset;

        public bool SetFactoryCutterOffset(int cutterOffset)
        {
            // Both operands are ints, so the test against .0001 only passes when the values are
            // equal. For example, a current value of 12 and a request of 12 returns true with
            // nothing sent, while a request of 13 gives a difference of 1 and sends the command.
            return Math.Abs(FactoryCutterOffset - cutterOffset) < .0001 ? true : Connection.SendCommand(Commands.FactoryCutterOffset(cutterOffset));
        }

        public bool SetFactoryHorizontalOffset(int horzOffset)
        {
            return Math.Abs(FactoryHorizontalOffset - horzOffset) < .0001 ? true : Connection.SendCommand(Commands.FactoryHorizontalOffset(horzOffset));
        }

        public bool SetFactoryPresentOffset(int presentOffset)
        {
            return Math.Abs(FactoryPresentOffset - presentOffset) < .0001 ? true : Connection.SendCommand(Commands.FactoryPresentOffset(presentOffset));
        }

        public bool SetFactoryTopOfFormOffset(int tofOffset)
        {
            return Math.Abs(FactoryTopOfFormOffset - tofOffset) < .0001 ? true : Connection.SendCommand(Commands.FactoryTopOfFormOffset(tofOffset));
        }

        public bool SetUserCutterOffset(LengthResolution<sbyte, Count300> offset)
        {
            // Only the raw count is sent, with no comparison against the current status, so an
            // unchanged value is still sent.
            return Connection.SendCommand(Commands.CutterOffset(offset.Count));
        }

        public bool SetUserHorizontalOffset(LengthResolution<sbyte, Count300> offset)
        {
            return Connection.SendCommand(Commands.HorizontalOffset(offset.Count));
        }

        public bool SetUserPresentOffset(LengthResolution<sbyte, Count300> offset)
        {
            return Connection.SendCommand(Commands.PresentOffset(offset.Count));
        }

        public bool SetUserTopOfFormOffset(LengthResolution<sbyte, Count300> offset)
        {
            return Connection.SendCommand(Commands.TopOfFormOffset(offset.Count));
        }
    }
}
