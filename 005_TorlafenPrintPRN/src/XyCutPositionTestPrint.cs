/*
 * Picks the embedded XY cut position test file and its size for Catalyst and LX610 printers.
 * Create returns null for any other printer, and the base class sizes, checks and sends the file.
 */
namespace Torlafen.Print.PRN
{
    public class XyCutPositionTestPrint : PrnPrint
    {
        private XyCutPositionTestPrint(ITorlafenPrinter printer) : base(printer)
        {
        }

        public static XyCutPositionTestPrint Create( ITorlafenPrinter printer )
        {
            return IsSupported(printer) ? new XyCutPositionTestPrint(printer) : null;
        }

        public static bool IsSupported(ITorlafenPrinter printer)
        {
            return printer is ICatalystPrinter ||
                   printer is ILX610Printer;
        }

        protected override PrnInfo GetPrnInfo()
        {
            // The LX610 file has an upper-case .PLT extension, which must match the embedded
            // resource name exactly because manifest lookup is case-sensitive.
            return Printer switch
            {
                ICatalystPrinter _ => new PrnInfo("Catalyst_XyCutPosition.prn",
                    new PrintSize(UnitsNet.Length.FromInches(4), UnitsNet.Length.FromInches(4))),
                ILX610Printer _    => new PrnInfo("Juno_XyCutPosition.PLT",
                    new PrintSize(UnitsNet.Length.FromInches(4.2), UnitsNet.Length.FromInches(4.2))),
                _                  => null
            };
        }
    }
}
