using System.Linq;
using System.Threading.Tasks;
using Torlafen.Print;
using Torlafen.Print.Modules;
using Torlafen.Print.PrinterDefinitions.LX3000;
using Torlafen.Print.Registration.DeviceFactory;
using Torlafen.Stubs;
using Xunit;

namespace Torlafen.Tests.Print.Modules
{
    public class PrinterModuleTests
    {
        [Fact]
        public async Task ModulesReadTheirValuesFromTheStatusFrameOfTheDevice()
        {
            // unchecked((byte)-7) is 249, the raw byte of -7, which UserTopOfFormOffset must read
            // back as -7; 0x0123 is 291.
            var status = DeviceStandIn.IdleLX500()
                .Set("TOFOffset", $"{unchecked((byte)-7)}")
                .Set("FactoryCutterOffset", "0x0123")
                .Set("TotalPrints", "70000")
                .Set("FeedSpeed", "6")
                .Set("USBSerialNum", "1A2B");
            var device = new DeviceStandIn(status.StatusFrame());
            var printer = await device.ConnectAsync(DeviceStandIn.LX500Factory);

            Assert.Equal(SystemStatus.Idle, printer.CurrentState);
            Assert.Equal(10, printer.DeviceInfo.ModelNumber);
            Assert.Equal(70000, printer.DeviceInfo.TotalPrints);
            Assert.Equal(-7, printer.Alignment.UserTopOfFormOffset.Value.Count);
            Assert.Equal(0x0123, printer.Alignment.FactoryCutterOffset.Value.Count);
            Assert.Equal(6, printer.StockFeed.FeedSpeed.Value);
            Assert.Equal("1A2B", printer.UsbSerialNumber.StatusValue.Value);
        }

        [Fact]
        public async Task SettingsSendTheirCommandBytesAndAnUnchangedValueSendsNothing()
        {
            // TOFOffset 5 and FeedSpeed 6 are the device's reported values. The frame is never
            // updated in this test, so every later set is compared against these.
            var status = DeviceStandIn.IdleLX500().Set("TOFOffset", "5").Set("FeedSpeed", "6");
            var device = new DeviceStandIn(status.StatusFrame());
            var printer = await device.ConnectAsync(DeviceStandIn.LX500Factory);

            Assert.True(await printer.Alignment.UserTopOfFormOffset.SetValueAsync(new LengthResolution<sbyte, Count300>(-3)));
            Assert.True(await printer.StockFeed.FeedSpeed.SetValueAsync(8));
            // 6 equals the feed speed in the unchanged frame, so this set succeeds without sending
            // anything; that is why the expected list holds two commands, not three.
            Assert.True(await printer.StockFeed.FeedSpeed.SetValueAsync(6));

            // -3 goes out as 0xFD and 8 as 0x08. The last byte of each command is the low byte of
            // the sum of the bytes before it, e.g. 27+4+0+13+1+253+0 = 298, low byte 0x2A.
            Assert.Equal(new[]
            {
                new byte[] { 0x1B, 0x04, 0x00, 0x0D, 0x01, 0xFD, 0x00, 0x2A },
                new byte[] { 0x1B, 0x04, 0x00, 0x15, 0x01, 0x08, 0x00, 0x3D },
            }, device.Sent);
        }

        [Fact]
        public async Task SafeSendsWaitForAnIdleDeviceWhileForcedButtonPressesGoOut()
        {
            var status = DeviceStandIn.IdleLX500().Set("SystemStatus", "B");
            var device = new DeviceStandIn(status.StatusFrame());
            var printer = await device.ConnectAsync(DeviceStandIn.LX500Factory);

            Assert.Equal(SystemStatus.Busy, printer.CurrentState);
            // While the device is busy, the setting is refused and sends nothing, but Feed goes
            // out at once, so Sent holds only the button's bytes.
            Assert.False(await printer.StockFeed.FeedSpeed.SetValueAsync(8));
            Assert.True(printer.VirtualButtons.Feed());
            Assert.Equal(new[] { new byte[] { 27, 42, 109, 4, 6, 2 } }, device.Sent);

            device.Status = status.Set("SystemStatus", "W").StatusFrame();
            await printer.UpdateStatusAsync();
            // Once the "W" frame has been read, the same set succeeds and adds the second command.
            Assert.True(await printer.StockFeed.FeedSpeed.SetValueAsync(8));
            Assert.Equal(2, device.Sent.Count);
        }

        [Fact]
        public async Task CartridgeInkStateFollowsTheMostUsedColourOfTheSpitCounts()
        {
            // Only cyan has been used at this point, which leaves the cartridge Normal with about
            // 92.3% cyan remaining.
            var status = DeviceStandIn.IdleLX500()
                .Set("LogIDCart1", $"{(byte)LogicalCartridgeID.CartridgeLotusColor}")
                .Set("CyanMonoSpits", "100000000");
            var device = new DeviceStandIn(status.StatusFrame());
            var printer = await device.ConnectAsync(DeviceStandIn.LX500Factory);

            Assert.Equal(InkStates.Normal, printer.CartridgeInfo.InkState);
            Assert.Equal(PenModels.Lotus, printer.CartridgeInfo.Cartridge.Brand);
            Assert.Equal(0.923, printer.CartridgeInfo.Cartridge.CyanPercentRemaining(), 3);

            // Raising magenta moves the state to InkLow and raising yellow moves it to InkEmpty,
            // although cyan's count is unchanged.
            device.Status = status.Set("MagentaSpits", "1200000000").StatusFrame();
            await printer.UpdateStatusAsync();
            Assert.Equal(InkStates.InkLow, printer.CartridgeInfo.InkState);

            device.Status = status.Set("YellowSpits", "1300000000").StatusFrame();
            await printer.UpdateStatusAsync();
            Assert.Equal(InkStates.InkEmpty, printer.CartridgeInfo.InkState);

            // With the cartridge id set to missing there is no cartridge, and the ink state
            // returns to Normal.
            device.Status = status.Set("LogIDCart1", $"{(byte)LogicalCartridgeID.MissingCartridge}").StatusFrame();
            await printer.UpdateStatusAsync();
            Assert.Null(printer.CartridgeInfo.Cartridge);
            Assert.Equal(InkStates.Normal, printer.CartridgeInfo.InkState);
        }

        [Fact]
        public async Task LX3000FeedBehaviorReadsTheNewTopOfFormBitAndNotThePrintSpeedBits()
        {
            // Only SystemMode differs between the two frames, so the switch from FeedStockLength
            // to CutFirstLabel comes from that byte alone.
            var status = new LoopbackPrinter("LX3000").Set("SystemMode", "0x04");
            var device = new DeviceStandIn(status.StatusFrame());
            var printer = await device.ConnectAsync((StructStatusPrinterFactory<LX3000, LX3000Status, LX3000ByteCommand, LX3000Contract>)new TorlafenDeviceFactories().LX3000);
            Assert.Equal(FirstTimeFeedStyle.FeedStockLength, printer.FeedBehavior.FeedBehavior.Value);

            device.Status = status.Set("SystemMode", "0x10").StatusFrame();
            await printer.UpdateStatusAsync();
            Assert.Equal(FirstTimeFeedStyle.CutFirstLabel, printer.FeedBehavior.FeedBehavior.Value);
        }

        [Fact]
        public async Task FirmwareErrorsAreCoercedForDisplayAndAnOfflinePrinterShowsNone()
        {
            var status = DeviceStandIn.IdleLX500()
                .Set("CartridgeType", $"{(byte)LogicalCartridgeID.MissingCartridge}")
                .Set("ErrorFlag", "0x500100")
                .Set("AlignNeededCart", "1")
                .Set("LogIDCart1", $"{(byte)LogicalCartridgeID.CartridgeLotusColor}")
                .Set("CyanMonoSpits", "1200000000");
            var device = new DeviceStandIn(status.StatusFrame());
            var printer = await device.ConnectAsync(DeviceStandIn.LX500Factory);

            // Assert.Equal compares the lists in sequence, so the order (firmware error, then
            // generated error, then warnings) is part of what is checked.
            Assert.Equal(new[]
            {
                new StandardError(PrinterError.CarrierStall, ErrorTypes.FirmwareError),
                new StandardError(PrinterError.InvalidCartridge, ErrorTypes.GeneratedError),
                new StandardError(PrinterError.AlignmentNeeded, ErrorTypes.Warning),
                new StandardError(PrinterError.DisplayInkLow, ErrorTypes.Warning),
                new StandardError(PrinterError.FeedPaper, ErrorTypes.Warning),
            }, printer.GetCoercedErrors());

            // A null status makes the read fail, which puts the printer Offline, and an offline
            // printer reports no coerced errors even though the last frame had some.
            device.Status = null;
            await printer.UpdateStatusAsync();
            Assert.Equal(SystemStatus.Offline, printer.CurrentState);
            Assert.Empty(printer.GetCoercedErrors());
        }

        [Fact]
        public async Task StatusDumpShowsASignedByteFieldAsTheOneByteItIs()
        {
            var status = DeviceStandIn.IdleLX500().Set("TOFOffset", $"{unchecked((byte)-7)}");
            var device = new DeviceStandIn(status.StatusFrame());
            var printer = await device.ConnectAsync(DeviceStandIn.LX500Factory);

            // The dump is searched by field name; Single fails if TOFOffset is missing or listed
            // more than once.
            var field = printer.DeviceInterface.StatusWriter.GetStatusDump().Fields.Single(f => f.Name == "TOFOffset");

            // The hex string shows the single raw byte 0xF9, while the decimal string shows the
            // signed value -7.
            Assert.Equal("F9", field.HexString);
            Assert.Equal("-7", field.DecimalString);
        }
    }
}
