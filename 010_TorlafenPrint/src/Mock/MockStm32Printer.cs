/*
 * Builds a mock printer whose InterfaceChip is constructed around an exposed MockStm32Status
 * instance that tests can reach.
 */
using Torlafen.Print.Modules;
using Torlafen.Print.Mock.Status;

namespace Torlafen.Print.Mock
{
	public class MockStm32Printer : MockTorlafenPrinter, IHaveInterfaceChip
	{
		public MockStm32Printer(string printerName) : base(printerName)
		{
			InterfaceFirmware = new InterfaceChip( HiddenStm32Status );
		}

		public MockStm32Status HiddenStm32Status { get; } = new MockStm32Status();
		public InterfaceChip InterfaceFirmware { get; }
	}
}
