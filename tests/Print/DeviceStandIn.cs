using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Torlafen.Common.Functional;
using Torlafen.Print;
using Torlafen.Print.Connection;
using Torlafen.Print.PrinterDefinitions;
using Torlafen.Print.PrinterDefinitions.LX500;
using Torlafen.Print.Printers;
using Torlafen.Print.Printers.LX500Definitions;
using Torlafen.Print.Registration.DeviceFactory;
using Torlafen.Stubs;

namespace Torlafen.Tests.Print
{
    /// <summary>
    /// Stand-in for a printer on the wire: answers each status read with Status (a failed read while it is null)
    /// and keeps every command and byte stream sent to it.
    /// </summary>
    public sealed class DeviceStandIn : IConnectToDevice, IDeviceInstance
    {
        public DeviceStandIn(byte[] status = null) => Status = status;

        public byte[] Status { get; set; }

        public List<byte[]> Sent { get; } = new List<byte[]>();

        public string ClassUri => "USB";

        public string InstanceUri => "StandIn";

        public IDeviceInstance DeviceInstance => this;

        public PortTypes PortType => PortTypes.USB;

        public string GetInterfaceName() => "Stand-in";

        public override string ToString() => GetInterfaceName();

        public Task<Either<ConnectionIssues, byte[]>> ReadStatusOutputAsync(int size) =>
            Task.FromResult(Status == null
                ? Either<ConnectionIssues, byte[]>.Left(ConnectionIssues.ReadFailed)
                : Either<ConnectionIssues, byte[]>.Right(Status));

        public Task<Maybe<ConnectionIssues>> SendCommandBytesAsync(IEnumerable<byte> bytes)
        {
            lock (Sent) Sent.Add(bytes.ToArray());
            return Task.FromResult(Maybe<ConnectionIssues>.No);
        }

        public Task<Maybe<ConnectionIssues>> SendByteStreamAsync(Stream stream)
        {
            using var copy = new MemoryStream();
            stream.CopyTo(copy);
            return SendCommandBytesAsync(copy.ToArray());
        }

        /// <summary>Builds the printer on this device through the factory, as DeviceCollection does for a device without a print queue.</summary>
        public Task<TPrinter> ConnectAsync<TPrinter, TStatus, TCommand, TContract>(
            StructStatusPrinterFactory<TPrinter, TStatus, TCommand, TContract> factory)
            where TPrinter : ITorlafenPrinter
            where TStatus : struct
            where TCommand : IPrinterCommand
            where TContract : IManagedContract<TStatus>, new() =>
            factory.ConstructConstrainedDevice(this, null, new TraceSource("Tests"));

        /// <summary>The LX500 factory that TorlafenDeviceFactories.LX500 wraps for the RX500 subtype.</summary>
        public static StructStatusPrinterFactory<LX500Printer, LX500Status, LX500ByteCommand, StatusContractLX500> LX500Factory =>
            (StructStatusPrinterFactory<LX500Printer, LX500Status, LX500ByteCommand, StatusContractLX500>)
            ((SubTypedDeviceFactory<LX500Printer>)new TorlafenDeviceFactories().LX500).BaseFactory;

        /// <summary>An idle LX500 (model number 10), whose StatusFrame() is the status as the device sends it.</summary>
        public static LoopbackPrinter IdleLX500() => new LoopbackPrinter("LX500").Set("ModelNumber", "10");
    }
}
