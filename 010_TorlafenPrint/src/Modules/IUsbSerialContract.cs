/*
 * The serial is read as a string but set from three separate bytes.
 */
namespace Torlafen.Print.Modules
{
    public interface IUsbSerialContract<TStatus, TCommand>
    {
        string GetUsbSerialNumber(TStatus status);
        TCommand SetUsbSerialNumber(byte value1, byte value2, byte value3);
    }
}
