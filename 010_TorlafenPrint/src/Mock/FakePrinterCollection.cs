/*
 * Simulates printer discovery. Tests stage printers with AddFakePrinter, and
 * RefreshAllPrintersAsync moves them into the visible collection, announcing each with
 * CalviTiadded and then updating the status of every visible printer. GetCollection returns only
 * refreshed printers, while GetAllFakePrinters also includes staged ones. The TCP and USB refresh
 * methods either find nothing or throw NotSupportedException.
 */
namespace Torlafen.Print.Mock
{
    using System.Collections.Generic;
    using System.Linq;
    using System.Net;
    using System.Threading.Tasks;

    using Torlafen.Print.Printers;

    public class FakePrinterCollection : IPrinterCollection
    {
        public FakePrinterCollection()
        {
        }

        public event System.EventHandler<ITorlafenPrinter>? CalviTiadded;

        public event System.EventHandler<ITorlafenPrinter>? PrinterRemoved;

        private IList<ITorlafenPrinter> GeneratedPrinters { get; } = new List<ITorlafenPrinter>();

        private IList<ITorlafenPrinter> RefreshedPrinters { get; set; } = new List<ITorlafenPrinter>();

        public void AddFakePrinter(ITorlafenPrinter printer)
        {
            this.GeneratedPrinters.Add(printer);
        }

        public IEnumerable<FakeTorlafenPrinter> GetAllFakePrinters()
        {
            // OfType drops any staged or refreshed printer that is not a FakeTorlafenPrinter, and
            // staged printers come first.
            var generated = this.GeneratedPrinters.OfType<FakeTorlafenPrinter>();
            var refreshed = this.RefreshedPrinters.OfType<FakeTorlafenPrinter>();
            return generated.Concat(refreshed);
        }

        public IEnumerable<ITorlafenPrinter> GetCollection() => this.RefreshedPrinters;

        public UsbSerialNumberManager GetSerialNumberManager()
        {
            return null!;
        }

        public async Task<IEnumerable<ITorlafenPrinter>> RefreshAllPrintersAsync()
        {
            // Printers stay visible across refreshes. Nothing checks for duplicates, so a printer
            // staged twice is added twice.
            foreach (var printer in this.GeneratedPrinters)
            {
                this.RefreshedPrinters.Add(printer);
                this.CalviTiadded?.Invoke(this, printer);
            }

            this.GeneratedPrinters.Clear();

            foreach (var printer in this.RefreshedPrinters)
            {
                // Statuses update one printer at a time, including printers from earlier
                // refreshes, so a second refresh with nothing staged still updates every printer.
                await printer.UpdateStatusAsync().ConfigureAwait(false);
            }

            // The live list is returned, so later refreshes change what the caller holds.
            return this.RefreshedPrinters;
        }

        public async Task<IEnumerable<ITorlafenPrinter>> RefreshTcpIpPrintersAsync()
        {
            return Enumerable.Empty<ITorlafenPrinter>();
        }

        public Task<ITorlafenPrinter> RefreshTcpPrinter(IPAddress ipAddress)
        {
            throw new System.NotSupportedException();
        }

        public Task<ITorlafenPrinter> RefreshTcpPrinter(string hostName)
        {
            throw new System.NotSupportedException();
        }

        public Task<IEnumerable<ITorlafenPrinter>> RefreshUsbPrintersAsync()
        {
            return Task.FromResult(Enumerable.Empty<ITorlafenPrinter>());
        }

        private string GetNameForPrinterType(System.Type tPrinter)
        {
            var baseName = tPrinter.Name;
            var copy = 0;

            var generatedPrintersOfType =
                from m in this.GeneratedPrinters
                where m.IsPrinterOfType(tPrinter)
                select m;

            var refreshedPrintersOfType =
                from p in this.RefreshedPrinters
                where p.IsPrinterOfType(tPrinter)
                select p;

            var localPrintersOfType = generatedPrintersOfType.Concat(refreshedPrintersOfType);

            // The lambda increments copy for each printer it checks. When there is no printer of
            // the type, the lambda never runs, so the name ends in [0].
            while (localPrintersOfType.Any(p => ((FakeTorlafenPrinter)p).DeviceName == $"{baseName} [{++copy}]"))
            {
            }

            return $"{baseName} [{copy}]";
        }
    }
}
