/*
 * Reads the loop creation flag from status and changes it through the loop unwinder command.
 */
using System;
using Torlafen.Print.Connection;
using Torlafen.Print.Connection.Commands;
using Torlafen.Print.Connection.Status;

namespace Torlafen.Print.Modules
{
    public class LoopUnwinder
    {
        internal LoopUnwinder(ILoopUnwinderStatus status,
                              ILoopUnwinderCommands commands,
                              ISendCommands connection)
        {
            Status = status;
            Command = commands;
            Connection = connection;
        }

        private ILoopUnwinderCommands Command { get; }

        private ISendCommands Connection { get; }

        private ILoopUnwinderStatus Status { get; }

        #region ILoopUnwinder

        public Boolean EnableLoopCreation => Status.EnableLoopCreation;

        /// <summary>
        /// Sends on every call, even when the flag already has the requested value, and returns the
        /// connection's send result.
        /// </summary>
        public Boolean SetEnableLoopCreation(Boolean value)
        {
            return Connection.SendCommand(Command.SetEnableLoopCreation(value));
        }

        #endregion
    }
}
