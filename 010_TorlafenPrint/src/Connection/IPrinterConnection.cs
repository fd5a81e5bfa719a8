using Torlafen.Print.PrinterDefinitions;
using Torlafen.Print.Connection.Status;
using System.Diagnostics;
using System.IO;

namespace Torlafen.Print.Connection
{
    /// <summary>
    /// A class that abstracts the required tasks of sending commands and 
    /// recieving responses from a printer
    /// </summary>
    public interface IPrinterConnection
    {
        IConnectionStrategy ConnectionStrategy { get; }

        /// <summary>
        /// Connects this connection to the associated printer this connection is associated with.
        /// </summary>
        void ConnectPrinter(ITorlafenPrinter printer);

        /// <summary>
        /// When sending a command to the printer, we can ensure that it gets there
        /// </summary>
        /// <param name="command"></param>
        /// <returns></returns>
        bool ForceSendCommand(IPrinterCommand command);
        
        /// <summary>
        /// Receives bytes from the printer with the intent of building up IPackets
        /// </summary>
        /// <param name="numberOfBytes"></param>
        /// <param name="bytesRead"></param>
        /// <returns></returns>
        ReceiveResult ReceiveBytes(int numberOfBytes, ref byte[] bytesRead);

        /// <summary>
        /// Sends the specified command to the printer.
        /// This is the most simple function, and shouldn't be used without a wrapper.
        /// We must construct the command in such a way that decidates its own success or failure
        /// </summary>
        /// <param name="command"></param>
        /// <returns>Returns success or failure based on internal decisions - not any sort of response from the printer itself.</returns>
        bool SendCommand(IPrinterCommand command);

        /// <summary>
        /// A synchronous method to send a command, and wait a specific amount of time
        /// to read a response.
        /// </summary>
        /// <param name="command"></param>
        /// <param name="response"></param>
        /// <param name="millisecondWait"></param>
        /// <param name="forceSend"></param>
        /// <returns></returns>
        bool SendCommandWithResponse(IPrinterCommand command, IResponse response, int millisecondWait, bool forceSend);

        /// <summary>
        /// Sends a raw file to the system spooler. This will send the file directly, and doesn't perform any
        /// translation or conversion to the file.
        /// </summary>
        /// <param name="printerName"></param>
        /// <param name="fileName"></param>
        /// <param name="documentNameInSpooler"></param>
        /// <returns></returns>
        bool SendRawFileToSpooler(string printerName, string fileName, string documentNameInSpooler);

        /// <summary>
        /// Sends a raw file to the system spooler. This will send the bytes directly, and doesn't perform any
        /// translation or conversion to the file.
        /// </summary>
        /// <param name="printerName"></param>
        /// <param name="pBytes"></param>
        /// <param name="dwCount"></param>
        /// <param name="documentNameInSpooler"></param>
        /// <returns></returns>
        bool SendRawBytesToSpooler(string printerName, System.IntPtr pBytes, int dwCount, string documentNameInSpooler);


        /// <summary>
        /// Sends a file from disk at the given path to the printer.
        /// </summary>
        /// <param name="path"></param>
        /// <returns></returns>
        bool SendFile(string path, bool forceSend);

        /// <summary>
        /// Sends a stream specifically to the printer. This should be called when a printer has be offline from the API, which results
        /// in the API automatically switching over to the Windows Spooler accordingly.
        /// </summary>
        /// <param name="stream"></param>
        /// <returns></returns>
        bool SendStream(Stream stream, bool forceSend);

        /// <summary>
        /// Put our instance into trace mode for developer debugging.
        /// </summary>
        void EnableTracing(TraceSource source);
    }

    interface IUsbSerialStatus
    {
        string UsbSerialNumber { get; }
    }

    interface IXyCutterStatus
    {
        ushort FactoryCutterOffset { get; }
        ushort FactoryHorizontalOffset { get; }
        sbyte UserCutterOffset { get; }
        sbyte UserHorizontalOffset { get; }
        byte CuttingPressure { get; }
        sbyte ForwardPressureOffset { get; }
        sbyte HpglHorizontalOffset { get; }
        sbyte HpglVerticalOffset { get; }
        sbyte LeftToRightPressureOffset { get; }
        sbyte ReversePressureOffset { get; }
        sbyte RightToLeftPressureOffset { get; }
        sbyte UserCuttingPressure { get; }
        sbyte UserXyCutterAdjustFactor { get; }
        sbyte XyCutterAdjustmentFactor { get; }
        bool SideCutSet { get; }
    }

    interface IUsbSerialCommands { 
        IPrinterCommand SetUsbSerialNumber( string value );
    }

    interface IXyCutterCommands
    {
        IPrinterCommand SetCuttingPressureCommand( byte pressure );
        IPrinterCommand SetRightToLeftPressureOffsetCommand( sbyte pressure );
        IPrinterCommand SetLeftToRightPressureOffsetCommand( sbyte pressure );
        IPrinterCommand SetForwardPressureOffsetCommand( sbyte pressure );
        IPrinterCommand SetReversePressureOffsetCommand( sbyte pressure );
        IPrinterCommand SetXyCuttingAdjustmentFactorCommand( sbyte v );
        IPrinterCommand SetUserXyCutAdjustFactorCommand( sbyte v );
        IPrinterCommand SetHpglHorizontalOffsetCommand( sbyte v );
        IPrinterCommand SetHpglVerticalOffsetCommand( sbyte v );
        IPrinterCommand SetUserCuttingPressure( sbyte v );
        IPrinterCommand KnifeDownCalibrationCommand( );
        IPrinterCommand SetUserCutterOffset( sbyte v );
        IPrinterCommand SetUserHorizontalOffset( sbyte v );
        IPrinterCommand SetFactoryCutterOffset( ushort v );
        IPrinterCommand SetFactoryHorizontalOffset( ushort v );
        IPrinterCommand SetSideCutEnabledCommand(bool value);
    }
}
