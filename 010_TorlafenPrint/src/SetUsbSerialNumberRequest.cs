/*
 * Wraps a serial number string; only this assembly can create instances.
 */
namespace Torlafen.Print
{
    public sealed class SetUsbSerialNumberRequest
    {
        internal SetUsbSerialNumberRequest(string serialNumber)
        {
            Value = serialNumber;
        }

        public string Value { get; }
    }
}
