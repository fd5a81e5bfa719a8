/*
 * Picks an embedded alignment print file and its print size for a printer, based on the pen brand
 * of its cartridge. Create returns an instance only for printer kinds that IsSupported accepts,
 * and null otherwise. The base class then calls GetPrnInfo to size, check and send the file. A
 * supported printer still gets no file when it has no cartridge, its brand is unset or unlisted,
 * or it has neither cartridge interface.
 */
using Torlafen.Print.Modules;

namespace Torlafen.Print.PRN
{
    public class AlignPrint : PrnPrint
    {
        private AlignPrint(ITorlafenPrinter printer) : base(printer)
        {
        }

        public static AlignPrint Create(ITorlafenPrinter printer)
        {
            // The constructor is private, so callers must go through this check and handle a null
            // result.
            return IsSupported(printer) ? new AlignPrint(printer) : null;
        }

        public static bool IsSupported(ITorlafenPrinter printer)
        {
            return printer is IIP60Printer ||
                   printer is ILX500Printer ||
                   printer is ILX600Printer ||
                   printer is ILX610Printer ||
                   printer is ILX910Printer ||
                   printer is ILX3000Printer;
        }

        protected override PrnInfo GetPrnInfo()
        {
            // Type patterns are tried in order, so a printer that implements both cartridge
            // interfaces is read through IHaveInkCartridge.
            switch (Printer)
            {
                case IHaveInkCartridge lx500:
                    return GetBrandedPrnString(lx500.CartridgeInfo.Cartridge?.Brand);
                case IHaveInkBottleCartridge lx600:
                    return GetBrandedPrnString(lx600.CartridgeAndBottleInfo.CartridgeState?.Brand);
                default:
                    return null;
            }
        }

        private PrnInfo GetBrandedPrnString(PenModels? brand)
        {
            if (brand == null)
                return null;

            switch (brand.Value)
            {
                case PenModels.Rushmore:
                    return new PrnInfo("Rushmore_Align.prn",
                        new PrintSize(UnitsNet.Length.FromInches(4), UnitsNet.Length.FromInches(2)));
                case PenModels.Lotus:
                // DXL shares the Lotus file and its 4 by 2 inch size.
                case PenModels.DXL:
                    return new PrnInfo("Lotus_Align.prn",
                        new PrintSize(UnitsNet.Length.FromInches(4), UnitsNet.Length.FromInches(2)));
                case PenModels.Juno:
                    return new PrnInfo("Juno_Align.prn",
                        new PrintSize(UnitsNet.Length.FromInches(4), UnitsNet.Length.FromInches(3)));
                default:
                    return null;
            }
        }
    }
}
