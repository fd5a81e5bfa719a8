namespace Torlafen.Print.PrinterDefinitions
{
    /// <summary>
    /// This interface defines a printer command 
    /// </summary>
    public interface IPrinterCommand
    {
        /// <summary>
        /// This method will return the serial binary equivalent of the command when it calls 
        /// getbytes.
        /// </summary>
        /// <returns></returns>
        byte[] GetBytes();
    }
}
