/*
 * Picks an embedded offset test print file and its size for a printer, for the base class to size,
 * check and send. Most printer kinds map to a fixed file, and only LX500 printers depend on their
 * cartridge's pen brand. Create returns null for printers that IsSupported rejects.
 */
namespace Torlafen.Print.PRN
{
    public class TestOffsetsPrint : PrnPrint
    {
        private TestOffsetsPrint(ITorlafenPrinter printer) : base(printer)
        {
        }

        public static TestOffsetsPrint Create(ITorlafenPrinter printer)
        {
            return IsSupported(printer) ? new TestOffsetsPrint(printer) : null;
        }

        public static bool IsSupported(ITorlafenPrinter printer)
        {
            return printer is ICatalystPrinter ||
                   printer is IIP60Printer ||
                   printer is ILX500Printer ||
                   printer is ILX600Printer ||
                   printer is ILX610Printer ||
                   printer is ILX910Printer ||
                   printer is ILX3000Printer;
        }

        protected override PrnInfo GetPrnInfo()
        {
            // Arms are tried top to bottom, so a printer matching several interfaces gets the
            // first file listed. LX600 and LX610 share a right-justified 3 by 3 inch file, and
            // LX910 and LX3000 share a 4 by 2 inch one.
            return Printer switch
            {
                ICatalystPrinter _ => new PrnInfo("Catalyst_OffsetPrint.prn",
                    new PrintSize(UnitsNet.Length.FromInches(2), UnitsNet.Length.FromInches(1))),
                IIP60Printer _ => new PrnInfo("IP60_OffsetPrint.prn",
                    new PrintSize(UnitsNet.Length.FromInches(6), UnitsNet.Length.FromInches(2))),
                ILX600Printer _ or ILX610Printer _ => new PrnInfo("Juno_OffsetPrint_RightJustify.prn",
                    new PrintSize(UnitsNet.Length.FromInches(3), UnitsNet.Length.FromInches(3))),
                ILX910Printer _ or ILX3000Printer _ => new PrnInfo("Juno_OffsetPrint.prn",
                    new PrintSize(UnitsNet.Length.FromInches(4), UnitsNet.Length.FromInches(2))),
                ILX500Printer lx500 when !string.IsNullOrEmpty(GetLx500String(lx500)) => new PrnInfo(GetLx500String(lx500),
                    new PrintSize(UnitsNet.Length.FromInches(4), UnitsNet.Length.FromInches(2))),
                _ => null
            };
        }

        private static string GetLx500String(ILX500Printer lx500)
        {
            // This returns null when there is no cartridge and an empty string for unlisted brands
            // such as Juno. The guard in GetPrnInfo rejects both, so that LX500 gets no file.
            if (lx500.CartridgeInfo.Cartridge == null)
                return null;

            return lx500.CartridgeInfo.Cartridge.Brand switch
            {
                PenModels.Rushmore => "Rushmore_OffsetPrint.prn",
                PenModels.Lotus => "Lotus_OffsetPrint.prn",
                PenModels.DXL => "Lotus_OffsetPrint.prn",
                _ => ""
            };
        }
    }
}
