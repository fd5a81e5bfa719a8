/*
 * Checks FakesPanelViewModel: its registrations must build the listed fake printers in order from
 * a print queue, and its error selection must write into the FakeErrors it was given.
 */
using System.Diagnostics;
using System.Linq;
using Torlafen.Print;
using Torlafen.Print.FakesDevPanel;
using Torlafen.Print.Mock;
using Xunit;

namespace Torlafen.Tests.SmallParts
{
    public class FakesPanelTests
    {
        [Fact]
        public void PanelListsTheFakeRegistrationsWhichBuildTheirFakes()
        {
            var panel = new FakesPanelViewModel(new FakesRegistry(), new FakeErrors());
            var queue = new PrintQueueInstance("1", "Desk", "Driver", null);

            // Each registration's Constructor builds a fake on the same queue, so every fake
            // should take the queue's device name Desk.
            var printers = panel.Registrations.Select(r => r.Constructor(new FakeConnectionStrategy(), queue, new TraceSource("fakes"))).ToList();

            Assert.Equal(
                new[] { typeof(FakeCassetteEvoPrinter), typeof(FakeCatalystPrinter), typeof(FakeEddiePrinter), typeof(FakeIP60Printer), typeof(FakeLX3000Printer),
                        typeof(FakeLX500Printer), typeof(FakeLX600Printer), typeof(FakeLX610Printer), typeof(FakeLX910Printer) },
                printers.Select(p => p.GetType()));
            Assert.All(printers, p => Assert.Equal("Desk", p.DeviceName));
            // Each registration must also report its own TypeRegistered as registered.
            Assert.All(panel.Registrations, r => Assert.True(r.IsTypeRegistered(r.TypeRegistered)));
        }

        [Fact]
        public void SelectErrorsSetsTheFakesErrorsToTheSelectedOneAndNoneClearsThem()
        {
            var printer = new FakeLX610Printer("Desk");
            var panel = new FakesPanelViewModel(new FakesRegistry(), printer.DeviceErrors_Fake);
            // Selecting the first error and then the last shows that SelectErrors replaces the
            // earlier choice instead of adding to it.
            var error = panel.Errors.Last();

            panel.SelectedError = panel.Errors.First();
            panel.SelectErrors();
            panel.SelectedError = error;
            panel.SelectErrors();

            Assert.True(printer.DeviceErrors.HasFirmwareErrors());
            Assert.Equal(new[] { error }, printer.DeviceErrors.GetAggregateErrors<PrinterError>().ToArray());

            // A null selection clears every firmware error.
            panel.SelectedError = null;
            panel.SelectErrors();

            Assert.False(printer.DeviceErrors.HasFirmwareErrors());
        }
    }
}
