/*
 * Wraps a PrinterModel value so installer code can turn model names into values and look up, per
 * model, the device driver, the printer registration and a display codename. TryParse is the way
 * in from text and returns null for unknown names. GetDriverInfo and GetRegistration throw
 * ArgumentOutOfRangeException for models they have no arm for. The implicit operators let the
 * record and the bare enum stand in for each other.
 */
using System;

namespace Torlafen.Installer
{
	public record PrinterModelRecord(PrinterModel Value)
	{
		public Print.Modules.IDriverInfo GetDriverInfo()
		{
			// Some models share a driver: Slide2 uses the Slide driver and RX500 the LX500 driver.
			// DataLogicScanner is the only arm that builds a new driver info object on each call.
			return Value switch
			{
				PrinterModel.Catalyst => Print.Catalyst.DefaultDriver,
				PrinterModel.Cassette => Print.Printers.Cassette.CassettePrinter.DefaultDriver,
				PrinterModel.CassetteEvo => Print.CassetteEvo.DefaultDriver,
				PrinterModel.Slide => Print.SlidePrinter.DefaultDriver,
				PrinterModel.Slide2 => Print.SlidePrinter.DefaultDriver,
				PrinterModel.SlideEvo => Print.SlideEvoPrinter.DefaultDriver,
				PrinterModel.LX3000 => Print.LX3000.DefaultDriver,
				PrinterModel.LX910 => Print.LX910.DefaultDriver,
				PrinterModel.LX500 => Print.LX500.DefaultDriver,
				PrinterModel.RX500 => Print.LX500.DefaultDriver,
				PrinterModel.IP60 => Print.IP60.DefaultDriver,
				PrinterModel.LX610 => Print.LX610.DefaultDriver,
				PrinterModel.LX600 => Print.LX600.DefaultDriver,
				PrinterModel.Eddie => Print.Eddie.DefaultDriver,
				PrinterModel.CLPv8 => Print.OEM.Welvilin.CLPv8.DefaultDriver,
				PrinterModel.DataLogicScanner => new Print.Modules.DeviceDriverInfo("Barcode Scanner", "cdcacmpo.inf"),
				PrinterModel.IColor200 => Print.OEM.IColor200.DefaultDriver,
				PrinterModel.IColor250 => Print.OEM.IColor250.DefaultDriver,
				PrinterModel.J2000 => Print.OEM.J2000.DefaultDriver,
				PrinterModel.J4000 => Print.OEM.J4000.DefaultDriver,
				PrinterModel.CIJ4800 => Print.OEM.DrariLio.CIJ4800.DefaultDriver,
				PrinterModel.SmartWrite => Print.OEM.SmartWrite_Cassette.DefaultDriver,
				_ => throw new ArgumentOutOfRangeException($"The model {Value} does not have a supported driver")
			};
		}

		public Print.IRegistration<Print.ITorlafenPrinter> GetRegistration()
		{
			// Both registries are created anew on every call.
			var torlafenRegistry = new Print.TorlafenRegistry();
			// RX500 is added as a subtype of LX500 before the switch runs, so the LX500
			// registration returned for both LX500 and RX500 carries it.
			torlafenRegistry.LX500.AddSubType(torlafenRegistry.RX500(false));
			var oemRegistry = new Print.OEM.OemRegistry();
			// DataLogicScanner has a driver above but no arm here, so it reaches the throw.
			return Value switch
			{
				PrinterModel.Catalyst => torlafenRegistry.Catalyst,
				PrinterModel.Cassette => torlafenRegistry.Cassette,
				PrinterModel.CassetteEvo => torlafenRegistry.CassetteEvo,
				PrinterModel.Slide => torlafenRegistry.Slide,
				PrinterModel.Slide2 => torlafenRegistry.Slide,
				PrinterModel.SlideEvo => torlafenRegistry.SlideEvo,
				PrinterModel.LX3000 => torlafenRegistry.LX3000,
				PrinterModel.LX910 => torlafenRegistry.LX910,
				PrinterModel.LX500 => torlafenRegistry.LX500,
				PrinterModel.RX500 => torlafenRegistry.LX500,
				PrinterModel.IP60 => torlafenRegistry.IP60,
				PrinterModel.LX610 => torlafenRegistry.LX610,
				PrinterModel.LX600 => torlafenRegistry.LX600,
				PrinterModel.Eddie => torlafenRegistry.Eddie,
				PrinterModel.CLPv8 => oemRegistry.CLPv8Registration,
				PrinterModel.IColor200 => oemRegistry.IColor200Registration,
				PrinterModel.IColor250 => oemRegistry.IColor250Registration,
				PrinterModel.J2000 => oemRegistry.J2000Registration,
				PrinterModel.J4000 => oemRegistry.J4000Registration,
				PrinterModel.CIJ4800 => oemRegistry.CIJ4800Registration,
				PrinterModel.SmartWrite => oemRegistry.SmartWriteRegistration,
				_ => throw new ArgumentOutOfRangeException($"The model {Value} does not have a supported registration")
			};
		}

		/// <summary>
		/// Only CLPv8 differs from its enum name, and its hyphenated text maps back to CLPv8
		/// through TryParse.
		/// </summary>
		public string ToCodenameString() => Value switch
		{
			PrinterModel.CLPv8 => "CLP-V8",
			_ => Value.ToString()
		};
		/// <summary>
		/// Returns null rather than throwing for unknown text. Null input also gives null, since it
		/// fails Enum.TryParse and matches no switch arm.
		/// </summary>
		public static PrinterModelRecord? TryParse(string stringValue)
		{
			// special case with the odd hyphen
			stringValue = stringValue == "CLP-V8" ? "CLPv8" : stringValue;

			// Matches enum member names exactly, including case.
			if (Enum.TryParse(stringValue, out PrinterModel result))
			{
				return new PrinterModelRecord(result);
			}
			else
			{
				// Falls back to older alternate names, e.g. "SlidePrinter" gives Slide and
				// "SmartWrite_Cassette" gives SmartWrite.
				var converted = stringValue switch
				{
					"CLP-V8" => (PrinterModel?)PrinterModel.CLPv8,
					"CassettePrinter" => PrinterModel.Cassette,
					"CassetteEvo" => PrinterModel.CassetteEvo,
					"SlidePrinter" => PrinterModel.Slide,
					"SlideEvoPrinter" => PrinterModel.SlideEvo,
					"SmartWrite_Cassette" => PrinterModel.SmartWrite,
					_ => null,
				};
				return converted == null ? null : new PrinterModelRecord(converted.Value);
			}
		}

		/// <summary>
		/// Converting a null record throws NullReferenceException, because Value is read from it.
		/// </summary>
		public static implicit operator PrinterModel(PrinterModelRecord wrapped) => wrapped.Value;
		public static implicit operator PrinterModelRecord(PrinterModel value) => new PrinterModelRecord(value);
	}
}
