/*
 * Plain P/Invoke over winspool.drv, only the calls DevModeModifier makes. Windows only: elsewhere
 * the calls fail at run time.
 */
using System;
using System.Runtime.InteropServices;

namespace Torlafen.Printing.Interop.Winspool
{
	/// <summary>
	/// Each import sets SetLastError, so when one returns false the Win32 error code can be read
	/// with Marshal.GetLastWin32Error until the next such call.
	/// </summary>
	internal static class NativeMethods
	{
		internal const int PRINTER_ALL_ACCESS = 0x000F000C;

		[DllImport("winspool.drv", EntryPoint = "OpenPrinterW", CharSet = CharSet.Unicode, SetLastError = true)]
		internal static extern bool OpenPrinter(string pPrinterName, out IntPtr phPrinter, ref PRINTER_DEFAULTS pDefault);

		[DllImport("winspool.drv", SetLastError = true)]
		internal static extern bool ClosePrinter(IntPtr hPrinter);

		/// <summary>
		/// Level 2 fills a PRINTER_INFO_2. Called with a null buffer and cbBuf 0, it fails and puts
		/// the required byte count in pcbNeeded, which then sizes the second call.
		/// </summary>
		[DllImport("winspool.drv", EntryPoint = "GetPrinterW", CharSet = CharSet.Unicode, SetLastError = true)]
		internal static extern bool GetPrinter(IntPtr hPrinter, int Level, IntPtr pPrinter, int cbBuf, out int pcbNeeded);

		[DllImport("winspool.drv", EntryPoint = "SetPrinterW", CharSet = CharSet.Unicode, SetLastError = true)]
		internal static extern bool SetPrinter(IntPtr hPrinter, int Level, IntPtr pPrinter, int Command);
	}

	[StructLayout(LayoutKind.Sequential)]
	internal struct PRINTER_DEFAULTS
	{
		public IntPtr pDatatype;
		public IntPtr pDevMode;
		public int DesiredAccess;
	}

	/// <summary>
	/// The field order and the Unicode strings mirror the native level-2 layout, because the struct
	/// is marshalled from the buffer by position.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
	internal struct PRINTER_INFO_2
	{
		public string pServerName;
		public string pPrinterName;
		public string pShareName;
		public string pPortName;
		public string pDriverName;
		public string pComment;
		public string pLocation;
		/// <summary>
		/// Points into the same unmanaged buffer as the rest of the struct, so it is valid only
		/// while that buffer is still allocated.
		/// </summary>
		public IntPtr pDevMode;
		public string pSepFile;
		public string pPrintProcessor;
		public string pDatatype;
		public string pParameters;
		public IntPtr pSecurityDescriptor;
		public int Attributes;
		public int Priority;
		public int DefaultPriority;
		public int StartTime;
		public int UntilTime;
		public int Status;
		public int cJobs;
		public int AveragePPM;
	}
}
