namespace Torlafen.Print.Printers {
    /// <summary>
    /// Marks the properties object that a printer registration hands to its printer.
    /// </summary>
    public interface IPrinterProperties {
    }
}
