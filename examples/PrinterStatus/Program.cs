/*
 * SDK example: builds the printer collection from the registrations of one OEM set, connects to the
 * printer at the given host name or address over TCP, prints its model, state, firmware, errors and
 * a few settings, sends one of 005's maintenance prints if asked, changes its print speed, and reads
 * and writes the description on its info page.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Threading.Tasks;
using Microsoft.Win32;
using Torlafen.Print;
using Torlafen.Print.Modules;
using Torlafen.Print.OEM;
using Torlafen.Print.OEM.DrariLio;
using Torlafen.Print.OEM.ElveLix;
using Torlafen.Print.OEM.Sakura;
using Torlafen.Print.OEM.Syranex;
using Torlafen.Print.OEM.Welvilin;
using Torlafen.Print.PrinterDefinitions;
using Torlafen.Print.PRN;

namespace Torlafen.Examples
{
    public static class Program
    {
        public static async Task<int> Main(string[] args)
        {
            var options = args.Where(a => a.Contains("=")).Select(a => a.Split(new[] { '=' }, 2)).ToDictionary(o => o[0], o => o[1]);
            args = args.Where(a => !a.Contains("=")).ToArray();
            var prints = new Dictionary<string, Func<ITorlafenPrinter, PrnPrint>>
            {
                ["Align"] = AlignPrint.Create, ["Clean"] = CleanPrint.Create, ["TestOffsets"] = TestOffsetsPrint.Create,
                ["XyCutPosition"] = XyCutPositionTestPrint.Create, ["XyCutPressure"] = XyCutPressureTestPrint.Create
            };

            // The OEM sets share driver names and USB ids, so one set is registered at a time.
            var builder = new FactoryBuilder(RegisteredSwitches.Instance);
            var oem = args.Length == 2 ? args[1] : "Torlafen";
            var registrations = oem switch
            {
                "Torlafen" => builder.GetAll<TorlafenDevices>(),
                "Sakura" => builder.GetAll<SakuraDevices>(),
                "Syranex" => builder.GetAll<SyranexDevices>(),
                "DrariLio" => builder.GetAll<DrariLioDevices>(),
                "ElveLix" => builder.GetAll<ElveLixDevices>(),
                "Welvilin" => builder.GetAll<WelvilinDevices>(),
                _ => null
            };
            if (args.Length < 1 || args.Length > 2 || registrations == null || options.TryGetValue("print", out var name) && !prints.ContainsKey(name))
            {
                Console.WriteLine("Usage: PrinterStatus <host name or IP address of the printer> [Torlafen|Sakura|Syranex|DrariLio|ElveLix|Welvilin] [print=<Align|Clean|TestOffsets|XyCutPosition|XyCutPressure>] [speed=<print speed>] [description=<text>]");
                return 2;
            }
            Console.WriteLine($"{registrations.Length} printer models of {oem} registered.");

            // A device is matched to the print queues under this key; Mono's registry has it only once created.
            Registry.LocalMachine.CreateSubKey(@"SYSTEM\CurrentControlSet\Control\Print\Printers")?.Close();
            var printers = PrinterCollection.Builder.FromRegistrations(registrations).EnableNetworkPrinters().Build();
            var printer = IPAddress.TryParse(args[0], out var address)
                ? await printers.RefreshTcpPrinter(address)
                : await printers.RefreshTcpPrinter(args[0]);
            if (printer == null)
            {
                Console.WriteLine($"No printer answered at {args[0]}.");
                return 1;
            }

            Console.WriteLine($"{printer.CodeName} at {printer.DeviceName}: {printer.CurrentState}, online: {printer.IsOnline}");
            Console.WriteLine($"Model number {printer.DeviceInfo.ModelNumber}, {printer.DeviceInfo.TotalPrints} prints");
            if (printer is IHaveCoreChip core) Console.WriteLine($"Firmware: {core.CoreFirmware.FirmwareVersion}");
            var errors = printer.DeviceErrors.GetAggregateErrors<PrinterError>().ToList();
            Console.WriteLine($"Errors: {(errors.Any() ? string.Join(", ", errors) : "none")}");

            // A maintenance print goes to the printer as a raw stream; a model or cartridge without it is refused.
            if (name != null)
            {
                var print = prints[name](printer);
                if (print == null || !print.CanSend())
                {
                    Console.WriteLine($"{printer.CodeName} does not support the {name} print.");
                    return 1;
                }
                Console.WriteLine($"{name} print sent: {await print.SendPrnFileAsync(false)}");
            }

            if (printer is IHaveStockFeed feed)
            {
                var stock = feed.StockFeed;
                Console.WriteLine($"Print speed {stock.PrintSpeed.Value}, feed speed {stock.FeedSpeed.Value}, reverse speed {stock.ReverseSpeed.Value}");
                var speed = byte.Parse(options.TryGetValue("speed", out var value) ? value : "5");
                Console.WriteLine($"Print speed set to {speed}: {await stock.PrintSpeed.SetValueAsync(speed)}");
            }

            Console.WriteLine($"Description: {await printer.DeviceInfo.GetDescriptionAsync()}");
            var description = options.TryGetValue("description", out var text) ? text : "Set by the SDK example";
            Console.WriteLine($"Description written: {await printer.DeviceInfo.SetDescriptionAsync(new PrinterDescription(description))}");
            Console.WriteLine($"Description: {await printer.DeviceInfo.GetDescriptionAsync()}");
            return 0;
        }
    }
}
