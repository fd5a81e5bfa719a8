/*
 * Gives each fake printer a typed device interface: the constructors create a FakeManagedInterface
 * for the chosen status and command types and hand it to the FakeTorlafenPrinter base.
 * FakeInterface later casts the base's ReadInterface back to that type, and DeviceInterface
 * exposes the same object through the managed interface.
 */
using Torlafen.Print;
using Torlafen.Print.DeviceInterface;
using Torlafen.Print.Mock;
using Torlafen.Print.PrinterDefinitions;
using Torlafen.Print.Printers;

namespace Torlafen.Print.Mock
{
    public class FakeStateManager<TStatus, TByteCommand> : FakeTorlafenPrinter, IPrinterStateManager<TStatus, TByteCommand>
        where TByteCommand : IPrinterCommand
    {
        private TStatus? _cachedStatus = default;

        public FakeStateManager(string printerName)
            : base(printerName, new FakeManagedInterface<TStatus, TByteCommand>()) { }

        public FakeStateManager(string printerName, string driverName)
            : base(printerName, new FakeManagedInterface<TStatus, TByteCommand>(), driverName) { }

        public IManagedInterface<TStatus, TByteCommand> DeviceInterface => FakeInterface;
        /// <summary>
        /// The as-cast yields null if ReadInterface is not a FakeManagedInterface with these exact
        /// type arguments; the ! only silences the compiler.
        /// </summary>
        public FakeManagedInterface<TStatus, TByteCommand> FakeInterface => (ReadInterface as FakeManagedInterface<TStatus, TByteCommand>)!;
    }
}
