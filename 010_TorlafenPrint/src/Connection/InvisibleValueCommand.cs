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
		public InvisibleValueCommand(IPrinterCommand actualCommand, InvisibleValue<T> value, T valueToSet)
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
				if (WasSent)
				{
					Value.CachedValue = ValueToSet;
				}
			}
		}

		private IPrinterCommand PassThrough { get; }
		private InvisibleValue<T> Value { get; }
		private T ValueToSet { get; }

		public byte[] GetBytes() => PassThrough.GetBytes();
	}
}
