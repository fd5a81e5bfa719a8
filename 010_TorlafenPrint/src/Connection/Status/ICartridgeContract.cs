/*
 * Maps a raw status value to cartridge facts and builds commands that change cartridge settings.
 * Getters take the TStatus snapshot to read from. Setters return a TCommand without needing a
 * status, except SetSuppressAlignment, which also takes the current status.
 */
using Optional;
using Torlafen.Print.PrinterDefinitions;

namespace Torlafen.Print.Connection.Status
{
    public interface ICartridgeContract<TStatus, TCommand>
    {
        //--Carrier
        CarrierStatus CartridgeStatus(TStatus status);

        //Cartridge alignment
        bool AlignmentNeededSet(TStatus status);

        //Cartridge oem
        AllowedCartridgeID AllowedCartridgeOemID(TStatus status);
        AllowedCartridgeID InstalledCartridgeOemID(TStatus status);

        //Cartridge info
        LogicalCartridgeID CartridgeID(TStatus status);

        //Cartridge maintenance
        byte HalfSecondsBetweenMaintenanceSpits(TStatus status);
        byte PagesBetweenMaintenanceWipes(TStatus status);
        ushort PenCapTimeout(TStatus status);

        /// <summary>
        /// The parameter is in half-second units, the same unit as the byte that
        /// HalfSecondsBetweenMaintenanceSpits reads back.
        /// </summary>
        TCommand SetMaintenanceSpitsFrequency(byte halfSecondFrequency);
        TCommand SetMaintenanceWipesFrequency(byte pageFrequency);
        TCommand SetPenCapTimeout(ushort secondTimeout);
        TCommand SetSuppressAlignment(TStatus status, bool enabled);
        bool SuppressAlignmentNeeded(TStatus status);
        bool IsIdle(TStatus status);
    }
}
