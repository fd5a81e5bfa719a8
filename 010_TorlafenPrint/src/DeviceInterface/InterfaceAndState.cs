/*
 * Layers the device interaction contracts. IReadDevice tracks the connection, online state,
 * current status and device detail. IReadState adds a status-updated event and a status writer.
 * IWriteDevice holds the Force send methods for commands, files and streams. IInteractionInterface
 * joins reading with writing and adds Safe counterparts of those sends, and its generic form adds
 * typed-command versions of both kinds.
 */
using Torlafen.Print.Connection;
using Torlafen.Print.DeviceInterface.DataViews;
using Torlafen.Print.PrinterDefinitions;
using Torlafen.Print.Printers;
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Threading.Tasks;

namespace Torlafen.Print.DeviceInterface
{
    /// <summary>
    /// Values are explicit, 0 to 2, so they can be stored or compared as integers. StatusOnly is
    /// the value a default-initialized field holds.
    /// </summary>
    public enum OnlineTriggers
    {
        StatusOnly = 0,
        SourceDeviceTimer = 1,
        DeviceTimer = 2
    }

    public interface IInteractionInterface : IReadState, IWriteDevice
    {
        bool CanSendCommands { get; }
        IForwardReadData ConnectionMonitor { get; }
        TimeSpan DeviceOnTime { get; }

        Task<bool> SafeSendCommandAsync(IEnumerable<byte> command);
        Task<bool> SafeSendFileAsync(string path);
        Task<bool> SafeSendStreamAsync(Stream stream);
    }

    public interface IInteractionInterface<TCommand> : IInteractionInterface
    {
        //Do *not* everuse this command unless you're certain that the printer is not in use.
        //If you do, then commands may interleave and generate errors, which can lead to
        //odd problems in the software.
        Task<bool> ForceSendByteCommandAsync(TCommand command);
        /// <summary>
        /// This is the typed counterpart of SafeSendCommandAsync. Use it rather than
        /// ForceSendByteCommandAsync whenever the printer may be busy.
        /// </summary>
        Task<bool> SafeSendByteCommandAsync(TCommand command);
    }

    public interface IReadDevice
    {
        event EventHandler<bool> OnlineStatusChanged;
        Connection.IConnectToDevice Connection { get; }
        SystemStatus CurrentState { get; }
        IDevice DeviceDetail { get; }
        bool IsOnline { get; set; }
        Task<bool> UpdateStatusAsync();
        void UpdateDeviceDetail(IDevice device);
    }

    public interface IReadState : IReadDevice
    {
        event EventHandler StatusUpdated;
        IStatusWriter StatusWriter { get; }
    }

    public interface IReadState<TStatus> : IReadState
    {
        /// <summary>
        /// Returns status as the device's own TStatus type, which the untyped IReadState cannot
        /// expose.
        /// </summary>
        TStatus GetCachedStatus();
    }

    public interface IWriteDevice
    {
        Task<bool> ForceSendCommandAsync(IEnumerable<byte> command);
        Task<bool> ForceSendFileAsync(string path);
        Task<bool> ForceSendStreamAsync(Stream stream);
    }
}
