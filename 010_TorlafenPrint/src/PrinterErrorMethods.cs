/*
 * Any PrinterError whose integer value is 15 or higher counts as blocking print.
 */
using Torlafen.Print.Printers;

namespace Torlafen.Print
{
    public static class PrinterErrorMethods
    {
        public static bool IsBlockingPrint(this PrinterError error)
        {
            return (int)error >= 15;
        }
    }
}
