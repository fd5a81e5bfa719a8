using Torlafen.Print.Connection;
using Torlafen.Print.Connection.Commands;
using Torlafen.Print.PrinterDefinitions.LX500;
using System;
using Torlafen.Common.Logging;

namespace Torlafen.Print.Printers.LX500Definitions
{  
    class CommandContractLX500 : IRfidCommands<LX500ByteCommand>
    {
        public CommandContractLX500(ITrace trace)
        {
            Trace = trace;
        }
        
        protected ITrace Trace { get; }
        
        /// <summary>
        /// Gets a command to set the Antenna Position.
        /// </summary>
        public LX500ByteCommand AntennaPosition(int counts) => LX500ByteCommand.SP32_AntennaPosition(Convert.ToInt16(counts));

        /// <summary>
        /// Gets the command to move the RFID tag.
        /// </summary>
        public LX500ByteCommand MoveTag(int stepCount) => LX500ByteCommand.C33_MoveTag((byte)(stepCount >> 8), (byte)stepCount);

        /// <summary>
        /// Gets the command to move the RFID wheel to read the present label.
        /// </summary>
        public LX500ByteCommand MoveToRfidRead() => LX500ByteCommand.C32_MoveRfidRead();

        /// <summary>
        /// Gets the command to present a label without cutting.
        /// </summary>
        public LX500ByteCommand PresentLabel() => LX500ByteCommand.C6D_PresentLabel();

        /// <summary>
        /// Gets the command data stream for RFID data on the present tag.
        /// </summary>
        public LX500ByteCommand RfidMessage(string message) => LX500ByteCommand.ForwardRfidCommand(RfidCommand.GetMessageBytes(message));

        /// <summary>
        /// Gets the command to unpresent a label without cutting.
        /// </summary>
        public LX500ByteCommand UnpresentLabel() => LX500ByteCommand.C6D_Unpresent();
    } 
}
