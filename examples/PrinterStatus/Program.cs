/*
 * SDK example: builds the printer collection from the registrations of every OEM set, asks the
 * printer at the given host name or address for its status over TCP, and prints what it reports.
 */
using System;
using System.Linq;
using System.Net;
using System.Threading.Tasks;
using Torlafen.Print;
using Torlafen.Print.OEM;
using Torlafen.Print.OEM.DrariLio;
using Torlafen.Print.OEM.ElveLix;
using Torlafen.Print.OEM.Sakura;
using Torlafen.Print.OEM.Syranex;
using Torlafen.Print.OEM.Welvilin;

namespace Torlafen.Examples
{
    public static class Program
    {
        public static async Task<int> Main(string[] args)
        {
            if (args.Length != 1)
            {
                Console.WriteLine("Usage: PrinterStatus <host name or IP address of the printer>");
                return 2;
            }

            var builder = new FactoryBuilder(RegisteredSwitches.Instance);
            var registrations = builder.GetAll<TorlafenDevices>()
                .Concat(builder.GetAll<SakuraDevices>())
                .Concat(builder.GetAll<SyranexDevices>())
                .Concat(builder.GetAll<DrariLioDevices>())
                .Concat(builder.GetAll<ElveLixDevices>())
                .Concat(builder.GetAll<WelvilinDevices>())
                .ToArray();
            Console.WriteLine($"{registrations.Length} printer models registered.");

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
            return 0;
        }
    }
}
