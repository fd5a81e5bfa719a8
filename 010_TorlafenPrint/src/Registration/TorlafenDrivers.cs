/*
 * Holds a fixed IDriverInfo for each printer model and exposes them through one shared Instance.
 * The class derives from OEM.ReflectionSwitcher keyed by TorlafenDevices.
 */
using Torlafen.Print.Modules;

namespace Torlafen.Print.Registration
{
	/// <summary>
	/// Class to provide fast access to commonly used DriverInfo for PM UI Model
	/// </summary>
	public class TorlafenDrivers
		: OEM.ReflectionSwitcher<TorlafenDevices, IDriverInfo>
		, ITorlafenModelSwitch<IDriverInfo>
	{
		/// <summary>
		/// Created once during type initialization; every property is get-only, so the values stay
		/// fixed for the life of the process.
		/// </summary>
		public static TorlafenDrivers Instance { get; } = new TorlafenDrivers();

		/// <summary>
		/// Each entry passes four strings: a name, then a .dll, an .inf and an .ini file name.
		/// </summary>
		public IDriverInfo Catalyst { get; } =
			new PrinterDriverInfo("Catalyst", "LP_140_d.dll", "LP_Catalyst.inf", "lp_Catalyst.ini");

		public IDriverInfo DateCoder { get; } =
			new PrinterDriverInfo("Date Coder", "PT_DTCode_d.dll", "pt_DTCode.inf", "pt_DTCode.ini");

		public IDriverInfo Eddie { get; } =
			new PrinterDriverInfo("Edible Ink Printer", "PT_Eddie_d.dll", "pt_Eddie.inf", "pt_Eddie.ini");

		/// <summary>
		/// Freddie, FreddieDebug, SignatureAutoloader and SignatureAutoloaderEVO return null, so
		/// callers reading these must handle null.
		/// </summary>
		public IDriverInfo Freddie { get; } = null;

		public IDriverInfo FreddieDebug { get; } = null;

		public IDriverInfo IP60 { get; } =
			new PrinterDriverInfo("IP60 Photo", "PT_IP60_d.dll", "pt_IP60.inf", "pt_IP60.ini");

		public IDriverInfo LX3000 { get; } =
			new PrinterDriverInfo("Color Label 3000", "pt_3000_d.dll", "pt_Label3000.inf", "pt_lp3000.ini");

		public IDriverInfo LX500 { get; } =
			new PrinterDriverInfo("Color Label 500", "PT_500_d.dll", "pt_Label500.inf", "pt_lp500.ini");

		public IDriverInfo LX520 { get; } =
			new PrinterDriverInfo("Color Label 520", "PT_520_d.dll", "pt_Label520.inf", "pt_lp520.ini");

		public IDriverInfo LX600 { get; } =
			new PrinterDriverInfo("Color Label 600", "PT_600_d.dll", "PT_Label600.inf", "pt_lp600.ini");

		public IDriverInfo LX610 { get; } =
			new PrinterDriverInfo("Color Label 610", "PT_610_d.dll", "pt_Label610.inf", "pt_lp610.ini");

		public IDriverInfo LX910 { get; } =
			new PrinterDriverInfo("Color Label 910", "PT_910_d.dll", "pt_Label910.inf", "pt_lp910.ini");

		/// <summary>
		/// Returns the LX500 instance itself, so RX500 and LX500 are reference-equal and share one
		/// driver.
		/// </summary>
		public IDriverInfo RX500 => LX500;

		public IDriverInfo SignatureAutoloader { get; } = null;

		public IDriverInfo SignatureAutoloaderEVO { get; } = null;

		public IDriverInfo SignatureCassette { get; } =
			new PrinterDriverInfo("Cassette Printer", "PT_Cassette_d.dll", "Cassette.inf", "pt_Cassette.ini");

		/// <summary>
		/// Shares pt_Cassette.ini with SignatureCassette, just as SignatureSlideEVO shares
		/// pt_Slide.ini with SignatureSlide.
		/// </summary>
		public IDriverInfo SignatureCassetteEVO { get; } =
			new PrinterDriverInfo("Cassette EVO", "PT_Cass_EVO_d.dll", "CassetteEVO.inf", "pt_Cassette.ini");

		public IDriverInfo SignatureSlide { get; } =
			new PrinterDriverInfo("Slide Printer", "pt_slide_d.dll", "slide.inf", "pt_Slide.ini");

		public IDriverInfo SignatureSlideEVO { get; } =
			new PrinterDriverInfo("Slide EVO", "pt_Slide_EVO_d.dll", "SlideEVO.inf", "pt_Slide.ini");
	}
}
