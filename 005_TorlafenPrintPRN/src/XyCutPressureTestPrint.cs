/*
 * Picks the embedded XY cut pressure test file and its size for Catalyst and LX610 printers.
 * Create returns null for other printers, and the base class sizes, checks and sends the file.
 */
namespace Torlafen.Print.PRN
{
    public class XyCutPressureTestPrint : PrnPrint
    {
        private XyCutPressureTestPrint(ITorlafenPrinter printer) : base(printer)
        {
        }

        public static XyCutPressureTestPrint Create(ITorlafenPrinter printer)
        {
            return IsSupported(printer) ? new XyCutPressureTestPrint(printer) : null;
        }

        public static bool IsSupported(ITorlafenPrinter printer)
        {
            return printer is ICatalystPrinter ||
                   printer is ILX610Printer;
        }

        protected override PrnInfo GetPrnInfo()
        {
            // Catalyst's file ends in lower-case .plt and LX610's in .PLT, and each must match its
            // embedded resource name exactly. LX610 prints at 4.2 by 3 inches.
            return Printer switch
            {
                ICatalystPrinter _ => new PrnInfo("Catalyst_XyCutPressure.plt",
                    new PrintSize(UnitsNet.Length.FromInches(4), UnitsNet.Length.FromInches(4))),
                ILX610Printer _    => new PrnInfo("Juno_XyCutPressure.PLT",
                    new PrintSize(UnitsNet.Length.FromInches(4.2), UnitsNet.Length.FromInches(3))),
                _                  => null
            };
        }
    }
}
