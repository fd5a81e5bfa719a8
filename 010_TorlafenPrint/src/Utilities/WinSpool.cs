using System;
using System.Diagnostics;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;

namespace Torlafen.Print.Utilities
{
    /// <summary>
    /// Windows spooler natives (winspool.drv): raw jobs to a print queue and the version of an
    /// installed driver file. They fail at run time where Windows is absent.
    /// </summary>
    public static class WinSpool
    {
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        private class DOC_INFO_1
        {
            public string pDocName;
            public string pOutputFile;
            public string pDataType;
        }

        [DllImport("winspool.drv", SetLastError = true, CharSet = CharSet.Unicode)]
        private static extern bool OpenPrinter(string pPrinterName, out IntPtr phPrinter, IntPtr pDefault);

        [DllImport("winspool.drv", SetLastError = true)]
        private static extern bool ClosePrinter(IntPtr hPrinter);

        [DllImport("winspool.drv", SetLastError = true, CharSet = CharSet.Unicode)]
        private static extern bool StartDocPrinter(IntPtr hPrinter, int level, [In] DOC_INFO_1 pDocInfo);

        [DllImport("winspool.drv", SetLastError = true)]
        private static extern bool EndDocPrinter(IntPtr hPrinter);

        [DllImport("winspool.drv", SetLastError = true)]
        private static extern bool StartPagePrinter(IntPtr hPrinter);

        [DllImport("winspool.drv", SetLastError = true)]
        private static extern bool EndPagePrinter(IntPtr hPrinter);

        [DllImport("winspool.drv", SetLastError = true)]
        private static extern bool WritePrinter(IntPtr hPrinter, IntPtr pBytes, int dwCount, out int dwWritten);

        [DllImport("winspool.drv", SetLastError = true, CharSet = CharSet.Unicode)]
        private static extern bool GetPrinterDriverDirectory(string pName, string pEnvironment, int level,
            StringBuilder pDriverDirectory, int cbBuf, out int pcbNeeded);

        /// <summary>
        /// Sends bytes to the queue as one RAW job.
        /// </summary>
        public static bool SendRawBytesToPrintQueue(string printerName, IntPtr pBytes, int dwCount, string documentName)
        {
            if (!OpenPrinter(printerName, out var hPrinter, IntPtr.Zero)) return false;
            var success = false;
            var docInfo = new DOC_INFO_1 { pDocName = documentName, pDataType = "RAW" };
            if (StartDocPrinter(hPrinter, 1, docInfo))
            {
                if (StartPagePrinter(hPrinter))
                {
                    success = WritePrinter(hPrinter, pBytes, dwCount, out var written) && written == dwCount;
                    EndPagePrinter(hPrinter);
                }
                EndDocPrinter(hPrinter);
            }
            ClosePrinter(hPrinter);
            return success;
        }

        /// <summary>
        /// Sends the file's bytes to the queue as one RAW job.
        /// </summary>
        public static bool SendRawFileToPrintQueue(string printerName, string fileName, string documentName)
        {
            var bytes = File.ReadAllBytes(fileName);
            var pBytes = Marshal.AllocCoTaskMem(bytes.Length);
            try
            {
                Marshal.Copy(bytes, 0, pBytes, bytes.Length);
                return SendRawBytesToPrintQueue(printerName, pBytes, bytes.Length, documentName);
            }
            finally
            {
                Marshal.FreeCoTaskMem(pBytes);
            }
        }

        /// <summary>
        /// File version of an installed driver file (in the version 3 driver folder).
        /// </summary>
        public static Version GetDriverVersion(string driverFileName)
        {
            var directory = new StringBuilder(260);
            if (!GetPrinterDriverDirectory(null, null, 1, directory, directory.Capacity * 2, out _))
                return null;
            var info = FileVersionInfo.GetVersionInfo(Path.Combine(directory.ToString(), "3", driverFileName));
            return new Version(info.FileMajorPart, info.FileMinorPart, info.FileBuildPart, info.FilePrivatePart);
        }
    }
}
