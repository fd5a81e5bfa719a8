/*
 * Exposes cartridge state from status: OEM ids, install state, maintenance intervals and alignment
 * flags. It sends cartridge commands to change the maintenance and alignment settings. The
 * wipe-frequency and alignment-suppression setters compare with the current status and return true
 * without sending when nothing changes. The pen cap and spit setters always send. Suppression can
 * also go through the connection's force-send path.
 */
using System;
using Torlafen.Print.Connection;
using Torlafen.Print.Connection.Commands;
using Torlafen.Print.Connection.Status;

namespace Torlafen.Print.Modules
{
    public class PrintHead : ICartridgeAlignment, ICarrierInfo, ICartridgeOEM
    {
        internal PrintHead(ICartridgeStatus status,
                           ICartridgeCommands commands,
                           ISendCommands connection)
        {
            Status = status;
            Command = commands;
            Connection = connection;
        }

        private ICartridgeCommands Command { get; }

        private ISendCommands Connection { get; }

        private ICartridgeStatus Status { get; }

        #region ICartridgeODMStatus

        public AllowedCartridgeID AllowedCartridgeOemID => Status.AllowedCartridgeOemID;
        public AllowedCartridgeID InstalledCartridgeOemID => Status.InstalledCartridgeOemID;

        #endregion

        #region ICartridgeInstallationStatus

        /// <summary>
        /// HasFlag is true whenever the PenInInstallPosition bit is set, whatever other carrier
        /// bits are also set.
        /// </summary>
        public Boolean CanChangeCartridge => Status.CartridgeStatus.HasFlag(CarrierStatus.PenInInstallPosition);

        /// <summary>
        /// Recomputed on each read from the current idle flag, carrier status and cartridge id.
        /// </summary>
        public CartridgeInstallStates CartridgeInstallState
            => CartridgeUtilities.GetInstallStatus(Status.IsIdle, Status.CartridgeStatus, Status.CartridgeID);

        #endregion

        #region ICartridgeMaintenanceStatus

        public Int32 PagesBetweenMaintenanceWipes => Status.PagesBetweenMaintenanceWipes;

        public Int32 PenCapTimeout => Status.PenCapTimeout;

        /// <summary>
        /// A new TimeResolution is built on each read from the raw status count.
        /// </summary>
        public TimeResolution<byte, Count2> SecondsBetweenMaintenanceSpits
            => new TimeResolution<byte, Count2>(Status.HalfSecondsBetweenMaintenanceSpits);

        public Boolean IsAlignmentNeeded => Status.AlignmentNeededSet;

        public Boolean SuppressAlignmentWarning => Status.SuppressAlignmentNeeded;

        #endregion

        #region ICartridgeMaintenance

        public Boolean SetPagesBetweenMaintenanceWipes(Int32 pageFrequency)
        {
            // An unchanged frequency returns true with no command sent.
            if (Status.PagesBetweenMaintenanceWipes == pageFrequency) return true;
            return Connection.SendCommand(Command.MaintenanceWipesFrequency(pageFrequency));
        }

        public Boolean SetPenCapTimeout(Int32 secondTimeout)
        {
            return Connection.SendCommand(Command.PenCapTimeout(secondTimeout));
        }

        public Boolean SetSecondsBetweenMaintenanceSpits(TimeResolution<byte, Count2> secondFrequency)
        {
            // Only the raw count inside the TimeResolution is sent.
            return Connection.SendCommand(Command.MaintenanceSpitsFrequency(secondFrequency.Count));
        }

        #endregion

        #region ICartridgeAlignment

        public Boolean SetSuppressAlignmentWarning(Boolean shouldSuppress, Boolean force = false)
        {
            // Equality is checked before force, so force never resends a value the status already
            // holds.
            if (Status.SuppressAlignmentNeeded == shouldSuppress) return true;

            if (force)
            {
                // The only call in this class that uses ForceSendCommand instead of SendCommand.
                return Connection.ForceSendCommand(Command.SuppressAlignment(shouldSuppress));
            }

            return Connection.SendCommand(Command.SuppressAlignment(shouldSuppress));
        }

        #endregion
    }
}
