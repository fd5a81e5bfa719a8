/*
 * Binds a byte command to the device interface that should send it. Holders of IMatchedCommand can
 * then read its bytes or send it without knowing the status and command types. Sending goes
 * through the interface's safe path, or through its force path via ForceSendAsync.
 */
using Torlafen.Print.PrinterDefinitions;
using Torlafen.Print.Printers;
using System.Text;
using System.Threading.Tasks;

namespace Torlafen.Print
{
    public static class MatchedCommand
    {
        /// <summary>
        /// Lets the generic arguments be inferred from the arguments. Unlike the constructor, it
        /// also requires TStatus to be a struct.
        /// </summary>
        public static MatchedCommand<TStatus, TByteCommand> Create<TStatus, TByteCommand>(TByteCommand command, IManagedInterface<TStatus, TByteCommand> deviceInterface)
            where TStatus : struct
            where TByteCommand : IPrinterCommand 
        {
            return new MatchedCommand<TStatus, TByteCommand>(command, deviceInterface);
        }
    }

    public class MatchedCommand<TStatus, TByteCommand> : IMatchedCommand
        where TByteCommand : IPrinterCommand
    {
        public MatchedCommand(TByteCommand command, IManagedInterface<TStatus, TByteCommand> deviceInterface)
        {
            Command = command;
            DeviceInterface = deviceInterface;
        }

        public byte[] GetBytes() => Command.GetBytes();

        public TByteCommand Command { get; }
        public IManagedInterface<TStatus, TByteCommand> DeviceInterface { get; }

        public Task<bool> ForceSendAsync()
        {
            return DeviceInterface.ForceSendByteCommandAsync(Command);
        }

        public Task<bool> SendAsync()
        {
            return DeviceInterface.SafeSendByteCommandAsync(Command);
        }
    }
}
