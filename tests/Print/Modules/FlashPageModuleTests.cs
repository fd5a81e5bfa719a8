/*
 * Exercises flash-backed modules against FlashMemory: DeviceInfo's description and serial number
 * in the info page, the ribbon chip decoded from page 65, and the autoloader's cassette style
 * table in page 2. Each test seeds pages directly, runs the module, then inspects the stored bytes
 * or reads the values back through the module.
 */
using System;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using Torlafen.Common.Collections;
using Torlafen.Common.Logging;
using Torlafen.Print;
using Torlafen.Print.Mock;
using Torlafen.Print.Modules;
using Torlafen.Print.Modules.Autoloader;
using Torlafen.Print.PrinterDefinitions;
using Torlafen.Print.PrinterDefinitions.Autoloader;
using Torlafen.Print.PrinterDefinitions.LX500;
using Torlafen.Print.PrinterDefinitions.SlideEvo;
using Torlafen.Print.Printers.Autoloader;
using Torlafen.Print.Utilities;
using Xunit;

namespace Torlafen.Tests.Print.Modules
{
    public class FlashPageModuleTests
    {
        [Fact]
        public async Task DescriptionAndSerialNumberAreWrittenIntoTheInfoPageAndReadBack()
        {
            var printer = await new DeviceStandIn(DeviceStandIn.IdleLX500().StatusFrame()).ConnectAsync(DeviceStandIn.LX500Factory);
            var page = new byte[256];
            Encoding.ASCII.GetBytes("LX50012345").CopyTo(page, 0);
            page[10] = 1;
            new byte[] { 127, 0, 0, 1 }.CopyTo(page, 11);
            Encoding.ASCII.GetBytes("Packing line").CopyTo(page, 55);
            var flash = new FlashMemory(2);
            flash.Pages[2] = page;
            var info = new DeviceInfo<LX500Status, LX500ByteCommand>(printer.Contract, flash, printer.DeviceInterface, new NullTracer());

            Assert.Equal("Packing line", (await info.GetDescriptionAsync()).Text);
            Assert.True(await info.SetDescriptionAsync(new PrinterDescription("Dock 2")));
            Assert.True(await info.SetDeviceSerialNumber("LX50067890"));

            var written = flash.Pages[2];
            Assert.Equal("LX50067890", Encoding.ASCII.GetString(written, 0, 10));
            // Bytes 10–14 must survive both writes, so each write changes only its own field.
            Assert.Equal(new byte[] { 1, 127, 0, 0, 1 }, written.Skip(10).Take(5));
            // Eight bytes are read: "Dock 2" plus two zeros where "Packing line" had "g" and a
            // space. A shorter description therefore clears the old text after it.
            Assert.Equal("Dock 2\0\0", Encoding.ASCII.GetString(written, 55, 8));
            Assert.Equal("Dock 2", (await info.GetDescriptionAsync()).Text);
            Assert.Equal("LX50067890", await info.GetDeviceSerialNumber());
        }

        [Fact]
        public async Task RibbonChipIsDecodedFromFlashPage65()
        {
            var chip = new SmartCardMemoryData
            {
                SerialNumber = new SmartCardSerial(0x03, 0x19, 0x0000A1B2C3D4),
                ProgramDate = new DateTime(2024, 5, 17),
                GaugeDefinition = new GasGaugeBitDefinition(25, 120),
                GasGaugeBits = Enumerable.Range(1, 16).Select(i => (byte)i).ToRecord(),
                PrinterData = Enumerable.Repeat((byte)0xAB, 24).ToRecord(),
                PackingLocation = 7,
                PackingMachineNumber = 42,
                Comments = "YMCKO 250",
                Manufacturer = "Cardworks",
            };
            var flash = new FlashMemory(2);
            // GetPackedStruct and ManagedObjectToBytes produce the raw page that the module
            // decodes; the decoded value must equal the original.
            flash.Pages[65] = ByteUtilities.ManagedObjectToBytes(chip.GetPackedStruct());
            var ribbon = new Torlafen.Print.Modules.Ribbon.RibbonModule<SlideEvoStatus, SlideEvoByteCommand>(
                new StatusContract_SlideEvo(), flash, new FakeManagedInterface<SlideEvoStatus, SlideEvoByteCommand>(), new NullTracer());

            Assert.Equal(chip, await ribbon.GetFlashChipInfoAsync());

            flash.Pages.Remove(65);
            Assert.Null(await ribbon.GetFlashChipInfoAsync());
        }

        [Fact]
        public async Task CassetteStyleTableIsWrittenToFlashPage2AndMapsBinIndicesToDescriptions()
        {
            var flash = new FlashMemory(2);
            // The 0xFF fill marks where the written text ends, because the check reads bytes up to
            // the first 0xFF.
            flash.Pages[2] = Enumerable.Repeat((byte)0xFF, 256).ToArray();
            var autoloader = new AutoloaderProperties<ForwardedAutoloaderStatus, AutoloaderByteCommand>(
                new ForwardedAutoloaderContract(), new FakeManagedInterface<ForwardedAutoloaderStatus, AutoloaderByteCommand>(), flash, new NullTracer());
            var styles = new[] { "YMCKO", "K Black", "KO Overlay" }.Select(HopperDescription.Parse).ToArray();

            Assert.True(await autoloader.SetHopperTypeStringsInFlash(styles));
            var written = flash.Pages[2];
            // Each style ends in "$\r\n", giving 8 + 10 + 13 = 31 bytes, so every byte from 31 on
            // must still be 0xFF.
            Assert.Equal("YMCKO$\r\nK Black$\r\nKO Overlay$\r\n", Encoding.ASCII.GetString(written.TakeWhile(b => b != 0xFF).ToArray()));
            Assert.All(written.Skip(31), b => Assert.Equal(0xFF, b));

            var table = await autoloader.GetCassetteStyleTableAsync();
            Assert.Equal(styles, table.AllDescriptions.ToArray());
            // Bin values 0, 3, 1 and 9 map to the listed descriptions, and the results come back
            // in the order of the values.
            Assert.Equal(new[] { "YMCKO", "KO Overlay", "YMCKO", "KO Overlay" },
                table.MapIndices(new HopperValue<byte>(0, 3, 1, 9)).Select(d => d.Value));
        }
    }
}
