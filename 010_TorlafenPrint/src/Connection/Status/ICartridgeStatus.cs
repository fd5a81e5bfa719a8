using Torlafen.Print.Connection.Status;

namespace Torlafen.Print.Connection.Status
{
	internal interface ICartridgeStatus
	{
		// Cartridge Related
		bool IsIdle { get; }
		/// <summary>
		/// Gets a value indicating whether the current pen needs to be aligned
		/// </summary>
		bool AlignmentNeededSet { get; }
		/// <summary>
		/// Gets the cartridge's OEM id the printer expects.
		/// </summary>
		AllowedCartridgeID AllowedCartridgeOemID { get; }
		/// <summary>
		/// Gets a value indicating whether the pen can be removed or not
		/// </summary>
		bool CanChangeCartridge { get; }
		/// <summary>
		/// The Logical Cartridge ID saved to the Cartridge Chip
		/// </summary>
		LogicalCartridgeID CartridgeID { get; }
		/// <summary>
		/// Gets a published value defining whether a cartridge is installed, and whether it's
		/// idle, busy, or inactive.
		/// </summary>
		CarrierStatus CartridgeStatus { get; }

		AllowedCartridgeID InstalledCartridgeOemID { get; }
		/// <summary>
		/// Gets the amount of time between maintenance wipes.
		/// </summary>
		int PagesBetweenMaintenanceWipes { get; }

		/// <summary>
		/// Gets the amount of time before the printer registers the pen cap as inactive.
		/// </summary>
		ushort PenCapTimeout { get; }

		byte HalfSecondsBetweenMaintenanceSpits { get; }
		bool SuppressAlignmentNeeded { get; }

	}
}
