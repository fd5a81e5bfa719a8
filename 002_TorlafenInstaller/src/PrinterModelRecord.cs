/*
 * Wraps a PrinterModel value so installer code can turn model names into values and look up, per
 * model, the device driver, the printer registration and a display codename. TryParse is the way
 * in from text and returns null for unknown names. GetDriverInfo and GetRegistration throw
 * ArgumentOutOfRangeException for models they have no arm for. The implicit operators let the
 * record and the bare enum stand in for each other.
 */
using System;
using Torlafen.Print;
using Torlafen.Print.OEM;
using Torlafen.Print.Registration;
using Torlafen.Print.Registration.DeviceFactory;
using Torlafen.Print.Registration.PredicatedObject;

namespace Torlafen.Installer
{
	public record PrinterModelRecord(PrinterModel Value)
	{
		public Print.Modules.IDriverInfo GetDriverInfo()
		{
			// Some models share a driver: Slide2 uses the Slide driver and RX500 the LX500 driver.
			// DataLogicScanner and the OEM models' arms build a new driver info object on each call.
			var torlafenDrivers = TorlafenDrivers.Instance;
			return Value switch
			{
				PrinterModel.Catalyst => torlafenDrivers.Catalyst,
				PrinterModel.Cassette => torlafenDrivers.SignatureCassette,
				PrinterModel.CassetteEvo => torlafenDrivers.SignatureCassetteEVO,
				PrinterModel.Slide => torlafenDrivers.SignatureSlide,
				PrinterModel.Slide2 => torlafenDrivers.SignatureSlide,
				PrinterModel.SlideEvo => torlafenDrivers.SignatureSlideEVO,
				PrinterModel.LX3000 => torlafenDrivers.LX3000,
				PrinterModel.LX910 => torlafenDrivers.LX910,
				PrinterModel.LX500 => torlafenDrivers.LX500,
				PrinterModel.RX500 => torlafenDrivers.LX500,
				PrinterModel.IP60 => torlafenDrivers.IP60,
				PrinterModel.LX610 => torlafenDrivers.LX610,
				PrinterModel.LX600 => torlafenDrivers.LX600,
				PrinterModel.Eddie => torlafenDrivers.Eddie,
				PrinterModel.CLPv8 => new Print.OEM.Welvilin.WelvilinDrivers().CLPv8,
				PrinterModel.DataLogicScanner => new Print.Modules.DeviceDriverInfo("Barcode Scanner", "cdcacmpo.inf"),
				PrinterModel.IColor200 => new Print.OEM.ElveLix.ElveLixDrivers().IColor200,
				PrinterModel.IColor250 => new Print.OEM.ElveLix.ElveLixDrivers().IColor250,
				PrinterModel.J2000 => new Print.OEM.Syranex.SyranexDrivers().J2000,
				PrinterModel.J4000 => new Print.OEM.Syranex.SyranexDrivers().J4000,
				PrinterModel.CIJ4800 => new Print.OEM.DrariLio.DrariLioDrivers().CIJ4800,
				PrinterModel.SmartWrite => new Print.OEM.Sakura.SakuraDrivers().SmartWriteCassetteEvo,
				_ => throw new ArgumentOutOfRangeException($"The model {Value} does not have a supported driver")
			};
		}

		public PredicateAttributedObject<IDeviceFactory> GetRegistration()
		{
			// The registration is the model's device factory, with its driver and plug-and-play id.
			// The LX500 factory itself tells RX500 printers apart, so RX500 takes the LX500 one.
			var factories = new FactoryBuilder(RegisteredSwitches.Instance);
			// DataLogicScanner has a driver above but no arm here, so it reaches the throw.
			return Value switch
			{
				PrinterModel.Catalyst => factories.GetEnumValue(TorlafenDevices.Catalyst),
				PrinterModel.Cassette => factories.GetEnumValue(TorlafenDevices.SignatureCassette),
				PrinterModel.CassetteEvo => factories.GetEnumValue(TorlafenDevices.SignatureCassetteEVO),
				PrinterModel.Slide => factories.GetEnumValue(TorlafenDevices.SignatureSlide),
				PrinterModel.Slide2 => factories.GetEnumValue(TorlafenDevices.SignatureSlide),
				PrinterModel.SlideEvo => factories.GetEnumValue(TorlafenDevices.SignatureSlideEVO),
				PrinterModel.LX3000 => factories.GetEnumValue(TorlafenDevices.LX3000),
				PrinterModel.LX910 => factories.GetEnumValue(TorlafenDevices.LX910),
				PrinterModel.LX500 => factories.GetEnumValue(TorlafenDevices.LX500),
				PrinterModel.RX500 => factories.GetEnumValue(TorlafenDevices.LX500),
				PrinterModel.IP60 => factories.GetEnumValue(TorlafenDevices.IP60),
				PrinterModel.LX610 => factories.GetEnumValue(TorlafenDevices.LX610),
				PrinterModel.LX600 => factories.GetEnumValue(TorlafenDevices.LX600),
				PrinterModel.Eddie => factories.GetEnumValue(TorlafenDevices.Eddie),
				PrinterModel.CLPv8 => factories.GetEnumValue(Print.OEM.Welvilin.WelvilinDevices.CLPv8),
				PrinterModel.IColor200 => factories.GetEnumValue(Print.OEM.ElveLix.ElveLixDevices.IColor200),
				PrinterModel.IColor250 => factories.GetEnumValue(Print.OEM.ElveLix.ElveLixDevices.IColor250),
				PrinterModel.J2000 => factories.GetEnumValue(Print.OEM.Syranex.SyranexDevices.J2000),
				PrinterModel.J4000 => factories.GetEnumValue(Print.OEM.Syranex.SyranexDevices.J4000),
				PrinterModel.CIJ4800 => factories.GetEnumValue(Print.OEM.DrariLio.DrariLioDevices.CIJ4800),
				PrinterModel.SmartWrite => factories.GetEnumValue(Print.OEM.Sakura.SakuraDevices.SmartWriteCassetteEvo),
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
