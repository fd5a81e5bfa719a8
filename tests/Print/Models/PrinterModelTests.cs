using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using Optional.Unsafe;
using Torlafen.Print;
using Torlafen.Print.Mock;
using Torlafen.Print.OEM;
using Torlafen.Print.OEM.DrariLio;
using Torlafen.Print.OEM.ElveLix;
using Torlafen.Print.OEM.Sakura;
using Torlafen.Print.OEM.Syranex;
using Torlafen.Print.OEM.Welvilin;
using Torlafen.Print.PrinterDefinitions.Cassette;
using Torlafen.Print.PrinterDefinitions.LX500;
using Torlafen.Print.Printers.Cassette;
using Torlafen.Print.Printers.Freddie;
using Torlafen.Print.Printers.LX500Definitions;
using Torlafen.Print.Registration.DeviceFactory;
using Torlafen.Print.StatusParsing;
using Torlafen.Stubs;
using Xunit;

namespace Torlafen.Tests.Print.Models
{
    public class PrinterModelTests
    {
        [Fact]
        public void EveryModelOfEveryOemSetHasARegistrationFoundByDriverNameAndVidPid()
        {
            var missing = new List<string>();
            missing.AddRange(MissingRegistrations<TorlafenDevices>());
            missing.AddRange(MissingRegistrations<SakuraDevices>());
            missing.AddRange(MissingRegistrations<SyranexDevices>());
            missing.AddRange(MissingRegistrations<ElveLixDevices>());
            missing.AddRange(MissingRegistrations<DrariLioDevices>());
            missing.AddRange(MissingRegistrations<WelvilinDevices>());

            // The first commit gives Freddie no print driver and leaves three models without a factory.
            Assert.Equal(new[] { "TorlafenDevices.Freddie (no driver)", "TorlafenDevices.FreddieDebug (no driver)", "TorlafenDevices.RX500", "TorlafenDevices.SignatureAutoloader", "TorlafenDevices.SignatureAutoloaderEVO" }, missing);

            // Driver names match whatever their case; a name or VID/PID that no model has finds nothing.
            var torlafen = new ConstructorRegistry(new FactoryBuilder(RegisteredSwitches.Instance).GetAll<TorlafenDevices>());
            Assert.True(torlafen.GetRegistrationByDriver("color label 500").HasValue);
            Assert.False(torlafen.GetRegistrationByDriver("Color Label 9999").HasValue);
            Assert.False(torlafen.IsVidPidRegistered(new UsbDeviceIdentifier(RegistryId.FromString("0F25"), RegistryId.FromString("0099"))));
            Assert.False(torlafen.IsVidPidRegistered(new UsbDeviceIdentifier(RegistryId.FromString("1234"), RegistryId.FromString("0032"))));
        }

        [Fact]
        public async Task AFrameWithABadChecksumEndByteOrSizeLeavesTheLastStatus()
        {
            // The first frame sets state Idle and feed speed 7; each rejected frame below must
            // leave both unchanged.
            var device = new DeviceStandIn(Lx500Frame('I', feedSpeed: 7));
            var printer = await ConstructJ2000(device);

            var badChecksum = Lx500Frame('P', feedSpeed: 9);
            // The two spoiled frames keep the good frame's length and differ from it in one byte
            // only, so the size cannot be what rejects them.
            badChecksum[126]++;
            var badEnd = Lx500Frame('P', feedSpeed: 9);
            badEnd[127] = 0x03;
            // The good frame two bytes longer, framed again.
            var wrongSize = LoopbackPrinter.Frame(Lx500Frame('P', feedSpeed: 9).Concat(new byte[2]).ToArray(), legacy: false);
            foreach (var frame in new[] { badChecksum, badEnd, wrongSize })
            {
                device.Status = frame;
                await printer.UpdateStatusAsync();
                Assert.Equal(SystemStatus.Idle, printer.CurrentState);
                Assert.Equal(7, printer.StockFeed.FeedSpeed.Value);
            }

            // A good frame after the bad ones still applies, so rejecting frames does not stop
            // later updates.
            device.Status = Lx500Frame('P', feedSpeed: 9);
            await printer.UpdateStatusAsync();
            Assert.Equal(SystemStatus.Printing, printer.CurrentState);
        }

        [Fact]
        public void HeaderPacketsAreSplitFromAReadThatEndsInTheStartOfTheNextPacket()
        {
            var read = Encoding.ASCII.GetBytes("[##:S]ab[$$:S][##:S]c");
            // The split runs on a worker and is waited on with a five-second limit, so a split
            // that never ends on this input fails the test instead of hanging the run.
            var split = Task.Run(() => PacketSplitter.SplitPackets(read, new HeaderStatusPacket.Parser()).ToArray());

            Assert.True(split.Wait(TimeSpan.FromSeconds(5)));
            // "[##:S]ab[$$:S]" is the one complete packet. The trailing "[##:S]c" has a start but
            // no end and must not be yielded.
            var packet = Assert.Single(split.Result);
            Assert.Equal('S', packet.RecordType);
            Assert.Equal("ab", Encoding.ASCII.GetString(packet.Bytes.ToArray()));
        }

        [Fact]
        public async Task LegacyFrameCassetteOfAnOemSetReadsPowerUpAsOffline()
        {
            // Error flag 0x0201 ends up as ErrorBytes 02 01, high byte first.
            var device = new DeviceStandIn(CassetteFrame('I', "0x0201"));
            var registry = new ConstructorRegistry(new FactoryBuilder(RegisteredSwitches.Instance).GetAll<SakuraDevices>());
            // The OEM set's registrations are searched by driver name, and the cast fixes the
            // factory's generic types to those of the cassette printer.
            var factory = (StructStatusPrinterFactory<SmartWrite_Cassette, CassettePrinterStatus, CassettePrinterByteCommand, CassetteContract>)
                registry.GetRegistrationByDriver("Cassette Printer").ValueOrFailure();

            var printer = await device.ConnectAsync(factory);

            // DeviceEnum must be the OEM set's own wrapped id, not that of a base model.
            Assert.Equal(SakuraDevices.SmartWriteCassette.WrapId(), printer.DeviceEnum);
            Assert.True(printer.IsOnline);
            Assert.Equal(SystemStatus.Idle, printer.CurrentState);
            Assert.Equal(new byte[] { 0x02, 0x01 }, printer.DeviceErrors.ErrorBytes);

            // The cassette has a power-up button, so 'X' means switched off rather than powering up.
            device.Status = CassetteFrame('X', "0");
            await printer.UpdateStatusAsync();
            Assert.False(printer.IsOnline);
            Assert.Equal(SystemStatus.Offline, printer.CurrentState);
        }

        [Fact]
        public async Task FakePrinterCollectionRaisesAddedOnceForAStagedFake()
        {
            var collection = new FakePrinterCollection();
            var added = new List<ITorlafenPrinter>();
            // The handler records each printer the event reports, so a second raise for the same
            // fake would show up as a duplicate.
            collection.CalviTiadded += (s, p) => added.Add(p);
            var fake = new FakeLX500Printer("LX500 [1]", "LX500");

            collection.AddFakePrinter(fake);
            // AddFakePrinter only stages the fake; it joins the collection on the next refresh.
            Assert.Empty(collection.GetCollection());
            await collection.RefreshAllPrintersAsync();
            // The second refresh must neither raise the event again nor add the fake a second
            // time.
            await collection.RefreshAllPrintersAsync();

            Assert.Equal(new ITorlafenPrinter[] { fake }, added);
            Assert.Equal(new ITorlafenPrinter[] { fake }, collection.GetCollection());
        }

        /// <summary>
        /// Looks up J2000 by driver name in its OEM set's registrations. The cast shows that J2000
        /// is built with the LX500 status, command and contract types.
        /// </summary>
        private static Task<J2000> ConstructJ2000(DeviceStandIn device)
        {
            var registry = new ConstructorRegistry(new FactoryBuilder(RegisteredSwitches.Instance).GetAll<SyranexDevices>());
            var factory = (StructStatusPrinterFactory<J2000, LX500Status, LX500ByteCommand, StatusContractLX500>)
                registry.GetRegistrationByDriver("J2000").ValueOrFailure();
            return device.ConnectAsync(factory);
        }

        /// <summary>
        /// Each call builds a fresh J2000 LoopbackPrinter, so the frames differ only in the state
        /// letter and the feed speed given.
        /// </summary>
        private static byte[] Lx500Frame(char state, byte feedSpeed) =>
            new LoopbackPrinter("J2000").Set("SystemStatus", $"{state}").Set("FeedSpeed", $"{feedSpeed}").StatusFrame();

        private static byte[] CassetteFrame(char state, string errors) =>
            new LoopbackPrinter("SmartWriteCassette").Set("SystemStatus", $"{state}").Set("ErrorFlag", errors).StatusFrame();

        /// <summary>
        /// Yields a model's id when its factory or VID/PID is absent, or when the VID/PID lookup
        /// finds a different factory. Only once that check passes, it yields the id with " (no
        /// driver)" when the driver is absent or its name resolves to a different factory. It also
        /// asserts that the collection builder accepts the set's registrations.
        /// </summary>
        private static IEnumerable<string> MissingRegistrations<TEnum>() where TEnum : struct, Enum
        {
            var switches = RegisteredSwitches.Instance;
            var registrations = new FactoryBuilder(switches).GetAll<TEnum>();
            Assert.NotNull(PrinterCollection.Builder.FromRegistrations(registrations));
            var registry = new ConstructorRegistry(registrations);
            foreach (TEnum model in Enum.GetValues(typeof(TEnum)))
            {
                var id = model.WrapId();
                var factory = switches.Factories.GetModelValue(id);
                var driver = switches.Drivers.GetModelValue(id);
                var vidPid = switches.PlugAndPlayIds.GetModelValue(id);
                if (factory == null || vidPid == null || registry.GetRegistrationByVidPid(vidPid).ValueOrDefault() != factory)
                    yield return id.ToString();
                else if (driver == null || registry.GetRegistrationByDriver(driver.DriverName).ValueOrDefault() != factory)
                    yield return id + " (no driver)";
            }
        }
    }
}
