/*
 * Opens a printer through the Windows spooler to change its default DEVMODE. ChangePrinterSetting
 * reads the printer's PRINTER_INFO_2, refuses while jobs are in the queue, runs the modifiers over
 * the DEVMODE in order and writes it back with SetPrinter. Dispose closes the printer handle.
 */
using System;
using System.Collections.Immutable;
using System.ComponentModel;
using System.Runtime.InteropServices;

namespace Torlafen.Printing.Interop.Winspool
{
	public sealed class DevModeModifier : IDisposable
	{
		private IntPtr _printerHandle;

		private DevModeModifier(IntPtr printerHandle) => _printerHandle = printerHandle;

		/// <summary>
		/// Opens the printer <paramref name="printerName"/> with the rights to change its settings.
		/// </summary>
		public static DevModeModifier OpenDevMode(string printerName)
		{
			var defaults = new PRINTER_DEFAULTS { DesiredAccess = NativeMethods.PRINTER_ALL_ACCESS };
			if (!NativeMethods.OpenPrinter(printerName, out IntPtr handle, ref defaults))
				throw new Win32Exception(Marshal.GetLastWin32Error());

			return new DevModeModifier(handle);
		}

		/// <summary>
		/// Applies the <paramref name="modifiers"/> to the printer's DEVMODE and saves it.
		/// </summary>
		/// <returns><see langword="false"/> if jobs are in the queue or the spooler refused the change.</returns>
		public bool ChangePrinterSetting(ImmutableArray<Func<DEVMODE, DEVMODE>> modifiers)
		{
			NativeMethods.GetPrinter(_printerHandle, 2, IntPtr.Zero, 0, out int needed);
			IntPtr buffer = Marshal.AllocHGlobal(needed);
			try
			{
				if (!NativeMethods.GetPrinter(_printerHandle, 2, buffer, needed, out needed))
					throw new Win32Exception(Marshal.GetLastWin32Error());

				var info = Marshal.PtrToStructure<PRINTER_INFO_2>(buffer);
				if (info.cJobs != 0 || info.pDevMode == IntPtr.Zero)
					return false;

				var devMode = Marshal.PtrToStructure<DEVMODE>(info.pDevMode);
				foreach (var modifier in modifiers)
					devMode = modifier(devMode);
				Marshal.StructureToPtr(devMode, info.pDevMode, false);

				// The security descriptor is left as it is.
				Marshal.WriteIntPtr(buffer, Marshal.OffsetOf<PRINTER_INFO_2>(nameof(PRINTER_INFO_2.pSecurityDescriptor)).ToInt32(), IntPtr.Zero);
				return NativeMethods.SetPrinter(_printerHandle, 2, buffer, 0);
			}
			finally
			{
				Marshal.FreeHGlobal(buffer);
			}
		}

		public void Dispose()
		{
			if (_printerHandle == IntPtr.Zero)
				return;

			NativeMethods.ClosePrinter(_printerHandle);
			_printerHandle = IntPtr.Zero;
		}
	}
}
