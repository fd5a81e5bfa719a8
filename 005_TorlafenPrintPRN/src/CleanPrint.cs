/*
 * Chooses the embedded cleaning or purge print file and its size for a printer, for the base class
 * to size, check and send. Create returns an instance only for printers that IsSupported accepts,
 * and null otherwise. Eddie printers get one fixed file, and every other printer is matched on its
 * cartridge's pen brand.
 */
using Torlafen.Print.Modules;

namespace Torlafen.Print.PRN
{
    public class CleanPrint : PrnPrint
    {
        private CleanPrint(ITorlafenPrinter printer) : base(printer)
        {
        }

        public static CleanPrint Create(ITorlafenPrinter printer)
        {
            return IsSupported(printer) ? new CleanPrint(printer) : null;
        }

        public static bool IsSupported(ITorlafenPrinter printer)
        {
            return printer is IEddiePrinter ||
                   printer is IIP60Printer ||
                   printer is ILX500Printer ||
                   printer is ILX600Printer ||
                   printer is ILX610Printer ||
                   printer is ILX910Printer ||
                   printer is ILX3000Printer;
        }

        protected override PrnInfo GetPrnInfo()
        {
            // The Eddie check comes first, so such a printer never reaches the cartridge lookup
            // and always gets the 3 by 3 inch file.
            if (Printer is IEddiePrinter)
                return new PrnInfo("Eddie_CleanPrint.prn",
                    new PrintSize(UnitsNet.Length.FromInches(3), UnitsNet.Length.FromInches(3)));

            var brand = Printer switch
            {
                IHaveInkCartridge lx500 => lx500.CartridgeInfo.Cartridge?.Brand,
                IHaveInkBottleCartridge lx600 => lx600.CartridgeAndBottleInfo.CartridgeState?.Brand,
                _ => null
            };

            // A missing cartridge, or a printer with neither cartridge interface, leaves brand
            // null and so gives no file, and CanSend then returns false.
            if (!brand.HasValue)
                return null;

            // DXL reuses the Lotus purge file, all four purge prints are 4 by 3 inches, and any
            // other brand gives null.
            return brand.Value switch
            {
                PenModels.Rushmore => new PrnInfo("Rushmore_Purge.prn",
                    new PrintSize(UnitsNet.Length.FromInches(4), UnitsNet.Length.FromInches(3))),
                PenModels.Lotus => new PrnInfo("Lotus_Purge.prn",
                    new PrintSize(UnitsNet.Length.FromInches(4), UnitsNet.Length.FromInches(3))),
                PenModels.DXL => new PrnInfo("Lotus_Purge.prn",
                    new PrintSize(UnitsNet.Length.FromInches(4), UnitsNet.Length.FromInches(3))),
                PenModels.Juno => new PrnInfo("Juno_Purge.prn",
                    new PrintSize(UnitsNet.Length.FromInches(4), UnitsNet.Length.FromInches(3))),
                _ => null
            };
        }
    }
}
