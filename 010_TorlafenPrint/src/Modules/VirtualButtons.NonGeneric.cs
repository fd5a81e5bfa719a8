/*
 * Simulates the printer's front-panel buttons by sending the matching command for each button
 * press.
 */
using System;
using Torlafen.Print.Connection;
using Torlafen.Print.Connection.Commands;

namespace Torlafen.Print.Modules
{
    public class VirtualButtons : IVirtualButtons
    {
        internal VirtualButtons(IVirtualButtonCommands commands, ISendCommands connection)
        {
            Commands = commands;
            Connection = connection;
        }

        private IVirtualButtonCommands Commands { get; }

        private ISendCommands Connection { get; }

        #region IVirtualButtons

        /// <summary>
        /// All three buttons use ForceSendCommand rather than SendCommand and return its result
        /// directly.
        /// </summary>
        public Boolean Feed() => Connection.ForceSendCommand(Commands.FeedButtonCommand());

        public Boolean TogglePause() => Connection.ForceSendCommand(Commands.PauseButtonCommand());

        public Boolean Unload() => Connection.ForceSendCommand(Commands.UnloadButtonCommand());

        #endregion
    }
}
