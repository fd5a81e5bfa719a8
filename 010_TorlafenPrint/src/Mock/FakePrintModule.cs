/*
 * A print module whose settings call does nothing, leaving printer settings untouched.
 */
using System.Drawing.Printing;
using Torlafen.Print.Modules;

namespace Torlafen.Print.Mock
{
    public class FakePrintModule : IPrintModule
    {
        public void SetPrivateSettings(PrinterSettings settings, PrivateDevModeValues values)
        {
        }
    }
}
