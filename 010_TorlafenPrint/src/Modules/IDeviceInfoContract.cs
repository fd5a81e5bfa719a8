/*
 * Reads identity fields from a status and builds one command that sets the model, OEM and
 * cartridge values together. TotalPrints is uint here but int in IDeviceInfo, so the value must be
 * converted between the two.
 */
using Torlafen.Print.PrinterDefinitions;

namespace Torlafen.Print.Modules
{
    public interface IDeviceInfoContract<TStatus, TCommand>
    {
        //DeviceInfo
        char ProductCode(TStatus status);
        byte OEM(TStatus status);
        byte ModelNumber(TStatus status);
        int RecordNumber(TStatus status);
        uint TotalPrints(TStatus status);

        TCommand SystemModelOemCommand(byte modelNumber, byte OEM, ushort oemCartridge);

    }
}
