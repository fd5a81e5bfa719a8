/*
 * Assembles a cassette printer from the shared printer base and a set of feature modules, all
 * built in the constructor on one device interface and one contract instance. Modules that need
 * flash page access receive the same ArbitraryFlashPage. The autoloader is reached only through
 * the cassette connection: a DependentDevice wraps two contract methods, and a ForwardedAutoloader
 * is given this printer as its parent. GetLogString then reads the modules back into a text
 * report.
 */
namespace Torlafen.Print.Printers.Cassette
{
	using System;
	using Torlafen.Print;
	using Torlafen.Print.Connection;
	using Torlafen.Print.Modules.Autoloader;
	using Torlafen.Print.Modules.Errors;
	using Torlafen.Print.Modules;
	using Printers.Autoloader;
	using Torlafen.Common.Logging;
	using PrinterDefinitions.Autoloader;
	using Torlafen.Print.Modules.Ribbon;
	using Modules;
	using PrinterDefinitions.Cassette;
	using DeviceInterface;
	using PrinterDefinitions;
	using OEM;

	public class CassettePrinter : 
		PrinterBase, ILegacyCassettePrinter
	{
		/// <summary>
		/// Construction order matters: DeviceErrors must exist before FlashPage, which takes it,
		/// and FlashPage before DeviceInfo, Ribbon and CassetteProperties, which all take
		/// FlashPage.
		/// </summary>
		public CassettePrinter(CassetteContract contract,
			IManagedInterface<CassettePrinterStatus, CassettePrinterByteCommand> deviceInterface,
			PrintQueueMonitor printQueue, ITrace trace)
			: base(deviceInterface, printQueue, 
				TorlafenDevices.SignatureCassette.WrapId(), trace)
		{
			DeviceInterface = deviceInterface;
			Trace = trace;
			DeviceErrors = new DeviceErrors<CassettePrinterStatus, ErrorFlags_Cassette,
				CassettePrinterByteCommand>(DeviceInterface, contract, Trace);
			FlashPage = new ArbitraryFlashPage<CassettePrinterStatus, CassettePrinterByteCommand>(DeviceInterface,
				DeviceErrors, contract, 4, Trace);
			CoreFirmware = new CoreChip<CassettePrinterStatus, CassettePrinterByteCommand>(contract, DeviceInterface, Trace);
			DeviceInfo = new DeviceInfo<CassettePrinterStatus, CassettePrinterByteCommand>(contract, FlashPage, DeviceInterface, Trace);
			UsbSerialNumber = new UsbSerialNumber<CassettePrinterStatus, CassettePrinterByteCommand>(contract, DeviceInterface, Trace);
			FactoryDefaults = new FactoryDefaultsModule<CassettePrinterStatus, CassettePrinterByteCommand>(DeviceInterface, contract, Trace);
			Ribbon = new RibbonModule<CassettePrinterStatus, CassettePrinterByteCommand>(contract, FlashPage, DeviceInterface, Trace);
			CassetteProperties = new CassettePrinterProperties<CassettePrinterStatus, CassettePrinterByteCommand>(contract, FlashPage, DeviceInterface, Trace);

			var autoloaderContract = new ForwardedAutoloaderContract();
			// Autoloader state is extracted from each cassette status through GetAutoloaderStatus,
			// and autoloader commands are sent wrapped by DoForwardCommand, so the autoloader
			// shares the cassette printer's device interface.
			var dependentDevice =
				new DependentDevice<CassettePrinterStatus, CassettePrinterByteCommand, ForwardedAutoloaderStatus,
					AutoloaderByteCommand>(
					DeviceInterface, contract.GetAutoloaderStatus, contract.DoForwardCommand, autoloaderContract, Trace);
			// This is the last step, so every other module property is already set when
			// ForwardedAutoloader receives this printer under construction.
			AutoloaderDevice = new ForwardedAutoloader(this, dependentDevice, autoloaderContract, Trace);
		}

		public IManagedInterface<CassettePrinterStatus, CassettePrinterByteCommand> DeviceInterface { get; }
		public ITrace Trace { get; }
		public ForwardedAutoloader AutoloaderDevice { get; }
		public ICassettePrinterProperties CassetteProperties { get; }
		public ICoreChip CoreFirmware { get; }
		public Print.Modules.Errors.IDeviceErrors DeviceErrors { get; }
		public IDeviceInfo DeviceInfo { get; }
		public IFactoryDefaults FactoryDefaults { get; }
		public IArbitraryFlashPage FlashPage { get; }
		/// <summary>
		/// Each access creates a new EmptyProperties, so callers should not expect the same
		/// instance twice.
		/// </summary>
		public IPrinterProperties MiscProperties => new EmptyProperties();
		public IRibbonModule Ribbon { get; }
		public IUsbSerialNumber UsbSerialNumber { get; }

		public const byte HopperMissing = 0x80;
		public const byte HopperUnknown = 0x64;

		/// <summary>
		/// When offline, the report holds only the header and a NOT CONNECTED line; otherwise it
		/// reads firmware, state, errors, ribbon and print counts from the modules, adding the
		/// autoloader section only while the autoloader is online.
		/// </summary>
		public string GetLogString()
		{
			var log = "";
			log += "----  Cassette Printer ----\r\n";
			if (!IsOnline)
			{
				log += "    NOT CONNECTED\r\n";
			}
			else
			{
				log += string.Format("    FW Ver: {0}", CoreFirmware.FirmwareVersion) + "\r\n";
				log += string.Format("    PGA Ver: {0}", CoreFirmware.PgaVersion) + "\r\n";
				log += "    Status: " + CurrentState + "\r\n";
				log += DeviceErrors.LogString();

				var autoloader = AutoloaderDevice;
				if(autoloader.IsOnline)
					log += autoloader.GetLogString();
				log += "    Ribbon Type: " + Ribbon.RibbonType + "\r\n";
				log += "    Cassettes Printed: " + DeviceInfo.TotalPrints + "\r\n";
				log += "    Cover: " + Ribbon.CoverFlag + "\r\n";
				log += "    TOF Offset: " + $"{Ribbon.TopOfFormOffset.Value}" + "\r\n";
				log += "    Horz Offset: " + $"{Ribbon.HorizontalOffset.Value}" + "\r\n";
				log += "    Overall Color Print Heat: " + Ribbon.OverallColorPrintHeat.Value + "\r\n";
				log += "    Overall Black Print Heat: " + Ribbon.OverallBlackPrintHeat.Value + "\r\n";
			}
			return log;
		}
	}
}
