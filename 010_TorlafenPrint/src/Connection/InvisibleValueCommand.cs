/*
 * Wraps a PrinterCommand so that marking it sent also stores the value it sets in a shared
 * InvisibleValue holder. Bytes and the sent flag pass through to the wrapped command.
 */
using Torlafen.Print.PrinterDefinitions;

namespace Torlafen.Print.Connection
{
	internal class InvisibleValue<T>
	{
		public InvisibleValue(T startingValue)
		{
			CachedValue = startingValue;
		}

		public T CachedValue { get; set; }
	}

	internal class InvisibleValueCommand<T> : IPrinterCommand
	{
		public InvisibleValueCommand(PrinterCommand actualCommand, InvisibleValue<T> value, T valueToSet)
		{
			PassThrough = actualCommand;
			Value = value;
			ValueToSet = valueToSet;
		}

		public bool WasSent
		{
			get => PassThrough.WasSent;
			set
			{
				PassThrough.WasSent = value;
				// Reads the flag back from the wrapped command, so the holder is updated only when
				// that command reports sent. Setting false leaves the cached value unchanged.
				if (WasSent)
				{
					Value.CachedValue = ValueToSet;
				}
			}
		}

		private PrinterCommand PassThrough { get; }
		private InvisibleValue<T> Value { get; }
		private T ValueToSet { get; }

		public byte[] GetBytes() => PassThrough.GetBytes();
	}
}
