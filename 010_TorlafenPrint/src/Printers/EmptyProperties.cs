/*
 * Printer properties object with no members, for use where none apply.
 */
namespace Torlafen.Print.Printers {
    public class EmptyProperties : IPrinterProperties {
        public EmptyProperties() { }
    }
}
