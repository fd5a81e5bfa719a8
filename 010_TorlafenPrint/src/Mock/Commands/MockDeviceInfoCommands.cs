using Torlafen.Print.Connection;
using Torlafen.Print.PrinterDefinitions;
using Torlafen.Print.Connection.Commands;

namespace Torlafen.Print.Mock.Commands
{
    internal class MockDeviceInfoCommands : IDeviceInfoCommands
    {
        public IPrinterCommand GetFlashPageData() => new StubCommand();
        public IPrinterCommand SendFlashPageData(FlashPageDataBlock data) => new StubCommand();
        IPrinterCommand IDeviceInfoCommands.ResetFactoryDefaultCommand() => new StubCommand();
        IPrinterCommand IDeviceInfoCommands.SetFactoryDefaultCommand() => new StubCommand();
        IPrinterCommand IDeviceInfoCommands.SystemModelOemCommand(byte modelNumber, byte OEM, short oemCartridge) => new StubCommand();
    }
}
