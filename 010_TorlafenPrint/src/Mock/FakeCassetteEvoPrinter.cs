/*
 * Exposes a CassetteEvo printer built on FakeStateManager, parameterised with the status and
 * byte-command types. Its constructors pass the printer name, and optionally a driver name,
 * straight to the base. Only the network module is given a value here.
 */
#region Using Directives

using Torlafen.Print.Connection;
using Torlafen.Print.Mock;
using Torlafen.Print.Modules;
using Torlafen.Print.Modules.Autoloader;
using Torlafen.Print.PrinterDefinitions;
using Torlafen.Print.PrinterDefinitions.CassetteEvo;
using Torlafen.Print.Printers;
using Torlafen.Print.Printers.Autoloader;

#endregion Using Directives

namespace Torlafen.Print.Mock
{
	public class FakeCassetteEvoPrinter : FakeStateManager<CassetteEvoStatus, CassetteEvoByteCommand>, ICassetteEvoPrinter
	{
		#region Public Constructors

		public FakeCassetteEvoPrinter(string printerName) : base(printerName)
		{
		}

		public FakeCassetteEvoPrinter(string printerName, string driverName) : base(printerName, driverName)
		{
		}

		#endregion Public Constructors

		#region Public Properties

		public ForwardedAutoloader AutoloaderDevice { get; }

		public ICassettePrinterProperties CassetteProperties { get; }

		public IInterfaceChip InterfaceFirmware { get; }

		/// <summary>
		/// NetworkSettings reads this property on every get, so assigning a different
		/// FakeNetworkConnection here changes what the interface view returns.
		/// </summary>
		[FakeModule("Network Settings")]
		public FakeNetworkConnection NetworkSettings_Fake { get; set; } = new FakeNetworkConnection();

		public INetworkConnection NetworkSettings
		{
			get => NetworkSettings_Fake;
		}

		public Modules.Ribbon.IRibbonModule Ribbon { get; }

		#endregion Public Properties
	}
}
