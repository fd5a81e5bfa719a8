/*
 * SDK example: builds the printer collection from the registrations of one OEM set, asks the
 * printer at the given host name or address for its status over TCP, and prints what it reports.
 */
using System;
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
            if (args.Length < 1 || args.Length > 2)
            {
                Console.WriteLine("Usage: PrinterStatus <host name or IP address of the printer> [Torlafen|Sakura|Syranex|DrariLio|ElveLix|Welvilin]");
                return 2;
            }

            // The OEM sets share driver names and USB ids, so one set is registered at a time.
            var builder = new FactoryBuilder(RegisteredSwitches.Instance);
            var oem = args.Length == 2 ? args[1] : "Torlafen";
            var registrations = oem switch
            {
                "Sakura" => builder.GetAll<SakuraDevices>(),
                "Syranex" => builder.GetAll<SyranexDevices>(),
                "DrariLio" => builder.GetAll<DrariLioDevices>(),
                "ElveLix" => builder.GetAll<ElveLixDevices>(),
                "Welvilin" => builder.GetAll<WelvilinDevices>(),
                _ => builder.GetAll<TorlafenDevices>()
            };
            Console.WriteLine($"{registrations.Length} printer models of {oem} registered.");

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
