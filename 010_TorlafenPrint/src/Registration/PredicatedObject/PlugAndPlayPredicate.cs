/*
 * Matches when the value equals Expected under object.Equals, so the identifier type's Equals
 * decides, and two nulls match.
 */
namespace Torlafen.Print.Registration.PredicatedObject
{
	public class PlugAndPlayPredicate
		: IPredicate<UsbDeviceIdentifier>
	{
		public PlugAndPlayPredicate(UsbDeviceIdentifier expected)
		{
			Expected = expected;
		}

		public UsbDeviceIdentifier Expected { get; }

		public bool TestPredicate(UsbDeviceIdentifier value) => object.Equals(Expected, value);
	}
}
