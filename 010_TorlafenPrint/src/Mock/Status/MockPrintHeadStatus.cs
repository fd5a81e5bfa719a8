/*
 * Supplies a cartridge status whose defaults describe a detected Juno pigment cartridge from the
 * allowed OEM. Every value can be set except the change count.
 */
using Torlafen.Print.Connection.Status;

namespace Torlafen.Print.Mock.Status
{
	class MockPrintHeadStatus : ICartridgeStatus
	{
		public bool AlignmentNeededSet { get; set; }
		public AllowedCartridgeID AllowedCartridgeOemID { get; set; } = AllowedCartridgeID.Torlafen;
		public bool CanChangeCartridge { get; set; } = false;
		public LogicalCartridgeID CartridgeID { get; set; } = LogicalCartridgeID.CartridgeJunoPigment;
		public CarrierStatus CartridgeStatus { get; set; } = CarrierStatus.PenDetectedAndGood;
		public bool IsIdle { get; set; }
		public AllowedCartridgeID InstalledCartridgeOemID { get; set; } = AllowedCartridgeID.Torlafen;
		/// <summary>
		/// Fixed at zero, because it has no setter.
		/// </summary>
		public int NumCartridgeChanges => 0;
		public int PagesBetweenMaintenanceWipes { get; set; } = 30;
		public ushort PenCapTimeout { get; set; } = 5;
		public int SecondsBetweenMaintenanceSpits { get; set; } = 3;
		/// <summary>
		/// Worked out on each read: the default of 3 seconds gives 6. Values above 127 overflow the
		/// byte cast and wrap, for example 130 gives 260, which is stored as 4.
		/// </summary>
		public byte HalfSecondsBetweenMaintenanceSpits => (byte)(SecondsBetweenMaintenanceSpits * 2);
		public byte SystemMode { get; set; }

		public long CyanSpitsUsed { get; set; } = 0;
		public long MagentaSpitsUsed { get; set; } = 0;
		public long YellowSpitsUsed { get; set; } = 0;

		public bool SuppressAlignmentNeeded { get; set; } = false;
	}
}
