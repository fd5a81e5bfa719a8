/*
 * Assembles a slide printer from feature modules that all share one device interface, one contract
 * and one trace, and exposes each module through the interfaces it implements. The constructor
 * builds the modules in dependency order: the error module before the flash page, the flash page
 * before device info and ribbon, and the ribbon before the slide settings. GetLogString then reads
 * through those modules to produce a text status report.
 */
using System;

using Torlafen.Common.Logging;
using Torlafen.Print.Connection;
using Torlafen.Print.Modules;
using Torlafen.Print.Modules.Errors;
using Torlafen.Print.Modules.OldRibbonDrive;
using Torlafen.Print.Modules.Ribbon;
using Torlafen.Print.Modules.Slides;
using Torlafen.Print.OEM;
using Torlafen.Print.Printers;
using Torlafen.Print.PrinterDefinitions;
using Torlafen.Print.PrinterDefinitions.Slide;

namespace Torlafen.Print {
	public class SlidePrinter :
		PrinterBase,
		ISlide2Printer,
		IHaveSettableUsbSerial,
		IHaveDeviceInfo,
		IHaveErrors,
		IHaveArbitraryFlashPage,
		IHaveMiscProperties,
		ISlidePrinter,
		IPrinterStateManager<Slide2PrinterStatus, SlidePrinterByteCommand>,
		IRibbonPrinter,
		IHaveCoreChip,
		IHaveFactoryDefaults,
		IHaveOldRibbonDrive
	{
		#region IHaveMoreProperties

		/// <summary>
		/// Set once at construction to an EmptyProperties instance; there is no setter, so it is
		/// never replaced.
		/// </summary>
		public IPrinterProperties MiscProperties { get; } = new EmptyProperties();

		#endregion


		/// <summary>
		/// Module order matters because a module passed to another constructor must already exist;
		/// moving FlashPage above DeviceErrors, or Settings above Ribbon, would pass in null.
		/// </summary>
		public SlidePrinter(
			SlidePrinterContract contract,
			IManagedInterface<Slide2PrinterStatus, SlidePrinterByteCommand> deviceInterface,
			PrintQueueMonitor printQueue,
			ITrace trace)
			: base(deviceInterface, printQueue, TorlafenDevices.SignatureSlide.WrapId(), trace) {
			// Assigned before any module is built, because each module constructor reads
			// DeviceInterface and Trace from these properties.
			DeviceInterface = deviceInterface;
			Trace = trace;

			DeviceErrors = new DeviceErrors<Slide2PrinterStatus, ErrorFlags_SlidePrinter, SlidePrinterByteCommand>(
				DeviceInterface,
				contract,
				Trace
			);

			// Takes DeviceErrors and is itself passed to DeviceInfo and Ribbon below.
			FlashPage = new ArbitraryFlashPage<Slide2PrinterStatus, SlidePrinterByteCommand>(
				DeviceInterface,
				DeviceErrors,
				contract,
				4,
				Trace
			);

			CoreFirmware = new CoreChip<Slide2PrinterStatus, SlidePrinterByteCommand>(contract, DeviceInterface, Trace);

			DeviceInfo = new DeviceInfo<Slide2PrinterStatus, SlidePrinterByteCommand>(contract, FlashPage, DeviceInterface, Trace);

			FactoryDefaults = new FactoryDefaultsModule<Slide2PrinterStatus, SlidePrinterByteCommand>(DeviceInterface, contract, Trace);

			Ribbon = new RibbonModule<Slide2PrinterStatus, SlidePrinterByteCommand>(contract, FlashPage, DeviceInterface, Trace);

			UsbSerialNumber = new UsbSerialNumber<Slide2PrinterStatus, SlidePrinterByteCommand>(contract, DeviceInterface, Trace);

			OldRibbonDrive = new OldRibbonDriveProperties<Slide2PrinterStatus, SlidePrinterByteCommand>(contract, DeviceInterface, Trace);
			// Built last because it needs the Ribbon module.
			Settings = new SlideProperties<Slide2PrinterStatus, SlidePrinterByteCommand>(contract, DeviceInterface, Ribbon, Trace);
		}

		#region IInteractDevice

		public IManagedInterface<Slide2PrinterStatus, SlidePrinterByteCommand> DeviceInterface { get; }
		public ITrace Trace { get; }
		public ICoreChip CoreFirmware { get; }
		public IDeviceErrors DeviceErrors { get; }
		public IDeviceInfo DeviceInfo { get; }
		public IFactoryDefaults FactoryDefaults { get; }
		public IArbitraryFlashPage FlashPage { get; }
		public IOldRibbonDriveModule OldRibbonDrive { get; }
		public IRibbonModule Ribbon { get; }
		public ISlideProperties Settings { get; }
		public IUsbSerialNumber UsbSerialNumber { get; }
		#endregion
		/// <summary>
		/// Builds a CRLF-separated report. When the interface is offline, it returns only the
		/// header and a not-connected line and reads no module.
		/// </summary>
		public string GetLogString()
		{
			string logstring = "";
			logstring += "----  Slide Printer ----\r\n";

			if (!DeviceInterface.IsOnline)
			{
				logstring += "    NOT CONNECTED\r\n";
			}
			else
			{
				logstring += "    FW Ver: " + CoreFirmware.FirmwareVersion + "\r\n";
				logstring += "    Status: " + CurrentState.ToString() + "\r\n";
				logstring += DeviceErrors.LogString();
				logstring += "    Media Type: " + Settings.MediaType.Value.ToString() + "\r\n";
				logstring += "    Ribbon Type: " + Ribbon.RibbonType.ToString() + "\r\n";
				logstring += "    Slides Remaining: " + Settings.SlidesRemaining.ToString() + "\r\n";
				logstring += "    Slides Printed: " + DeviceInfo.TotalPrints + "\r\n";
				logstring += "    Cover: " + Ribbon.CoverFlag.ToString() + "\r\n";
				// Only the cartridge serial read is guarded. Any exception there becomes "??" so
				// the rest of the report still prints, while an exception from any other read here
				// reaches the caller.
				try
				{
					logstring += "    Cartridge Serial: " + Settings.SlideCartridgeSerial + "\r\n";
				}
				catch
				{
					logstring += "    Cartridge Serial: ??" + "\r\n";
				}
				logstring += "    TOF Offset: " + Ribbon.TopOfFormOffset.Value.ToString() + "\r\n";
				logstring += "    Horz Offset: " + Ribbon.HorizontalOffset.Value.ToString() + "\r\n";
				logstring += "    Overall Color Print Heat: " + Ribbon.OverallColorPrintHeat.Value.ToString() + "\r\n";
				logstring += "    Overall Black Print Heat: " + Ribbon.OverallBlackPrintHeat.Value.ToString() + "\r\n";
			}
			return logstring;
		}
	}
}
