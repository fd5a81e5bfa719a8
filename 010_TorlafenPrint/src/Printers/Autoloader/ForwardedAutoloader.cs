/*
 * Represents an autoloader robot that is reached through a cassette printer rather than over its
 * own link. The constructor registers the object with the supplied managed interface and then
 * builds the core-chip, factory-defaults, settings and error modules around that one interface and
 * contract. Connection, status refresh and the settings flash page come from the source printer.
 * The device id and code name switch between the EVO and standard variants on each read, using the
 * firmware and PGA versions the core chip reports.
 */
namespace Torlafen.Print.Printers.Autoloader
{
	using System;
	using System.Diagnostics.Contracts;
	using System.Threading.Tasks;

	using global::Torlafen.Common.Logging;
	using global::Torlafen.Print.Connection;
	using global::Torlafen.Print.DeviceInterface;
	using global::Torlafen.Print.Modules;
	using global::Torlafen.Print.Modules.Autoloader;
	using global::Torlafen.Print.Modules.Errors;
	using global::Torlafen.Print.OEM;
	using global::Torlafen.Print.PrinterDefinitions.Autoloader;

	public class ForwardedAutoloader :
		IAutoloaderDevice, IHaveCoreChip, IHaveFactoryDefaults
#pragma warning disable SA1200 // UsingDirectivesMustBePlacedWithinNamespace
		, IInteractDevice
#pragma warning restore SA1200 // UsingDirectivesMustBePlacedWithinNamespace
	{
		/// <summary>
		/// The interface gets this device through UpdateDeviceDetail before any module is built,
		/// and every module then shares that same interface, contract and trace. Settings also
		/// takes the source printer's FlashPage, so the source printer must already have it.
		/// </summary>
		public ForwardedAutoloader(ICassettePrinter sourcePrinter, IManagedInterface<ForwardedAutoloaderStatus, AutoloaderByteCommand> deviceInterface, ForwardedAutoloaderContract contract, ITrace trace)
		{
			this.SourcePrinter = sourcePrinter;
			this.DeviceInterface = deviceInterface;
			this.Trace = trace;

			this.DeviceInterface.UpdateDeviceDetail(this);
			this.CoreFirmware = new CoreChip<ForwardedAutoloaderStatus, AutoloaderByteCommand>(contract: contract, printer: this.DeviceInterface, trace: this.Trace);
			this.FactoryDefaults = new FactoryDefaultsModule<ForwardedAutoloaderStatus, AutoloaderByteCommand>(this.DeviceInterface, contract, this.Trace);
			this.Settings = new AutoloaderProperties<ForwardedAutoloaderStatus, AutoloaderByteCommand>(contract: contract, printer: this.DeviceInterface, flashPage: this.SourcePrinter.FlashPage, trace: this.Trace);
			this.DeviceErrors = new DeviceErrors<ForwardedAutoloaderStatus, ErrorFlags_Autoloader, AutoloaderByteCommand>(this.DeviceInterface, contract, this.Trace);
		}

		/// <summary>
		/// The autoloader has no link of its own and reuses the source printer's connection.
		/// </summary>
		public IConnectToDevice Connection => this.SourcePrinter.Connection;

		public ICassettePrinter SourcePrinter { get; }

		/// <summary>
		/// GetIsEvo is evaluated on every read, so the id follows the core chip's current version
		/// data.
		/// </summary>
		public virtual IDeviceId DeviceEnum =>
			this.GetIsEvo() ? TorlafenDevices.SignatureAutoloaderEVO.WrapId() : TorlafenDevices.SignatureAutoloader.WrapId();

		public IManagedInterface<ForwardedAutoloaderStatus, AutoloaderByteCommand> DeviceInterface { get; }

		IInteractionInterface IInteractDevice.InteractionInterface => this.DeviceInterface;

		IReadDevice IDevice.ReadInterface => this.DeviceInterface;

		public ICoreChip CoreFirmware { get; }

		public SystemStatus CurrentState => this.DeviceInterface.CurrentState;

		public IDeviceErrors DeviceErrors { get; }

		public IFactoryDefaults FactoryDefaults { get; }

		public ITrace Trace { get; }

		public AutoloaderProperties<ForwardedAutoloaderStatus, AutoloaderByteCommand> Settings { get; }

		public string CodeName => this.GetIsEvo() ? TorlafenCodeNames.Instance.SignatureAutoloaderEVO : TorlafenCodeNames.Instance.SignatureAutoloader;

		public string DeviceName => this.CodeName + " [Source: " + this.SourcePrinter.DeviceName + "]";

		public bool IsOnline => this.DeviceInterface.IsOnline;

		public void Dispose()
		{
		}

		/// <summary>
		/// This is EVO when firmware is below 1.2.0 or PGA is above 5. For example, 1.1.5 with PGA
		/// 2 gives true, 1.3.0 with PGA 6 gives true, and 1.3.0 with PGA 5 gives false.
		/// </summary>
		public bool GetIsEvo()
		{
			Version fw = this.CoreFirmware.FirmwareVersion.Version;
			int pga = this.CoreFirmware.PgaVersion;
			return fw < new Version(1, 2, 0) ||
				   pga > 5;
		}

		/// <summary>
		/// Each entry is indented four spaces and ends with Environment.NewLine, so the text can be
		/// appended to a larger log.
		/// </summary>
		public string GetLogString()
		{
			string sLog = "";
			sLog += string.Format("    RobotFW Ver: {0}", this.CoreFirmware.FirmwareVersion) + Environment.NewLine;
			sLog += string.Format("    RobotPGA: {0}", this.CoreFirmware.PgaVersion) + Environment.NewLine;
			return sLog;
		}

		/// <summary>
		/// A status refresh runs through the source printer.
		/// </summary>
		public Task<bool> UpdateStatusAsync() => this.SourcePrinter.UpdateStatusAsync();
	}
}
