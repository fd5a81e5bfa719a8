/*
 * Contracts for a printer: IDevice gives its identity, online state, connection and read
 * interface, and refreshes status through UpdateStatusAsync. IInteractDevice adds an interaction
 * interface. IManagedContract turns a raw status of type TStatus into a state character and a
 * SystemStatus.
 */
namespace Torlafen.Print.Printers
{
    using System;
    using System.Threading.Tasks;
    using Torlafen.Common.Logging;
    using Torlafen.Print.Connection;
    using Torlafen.Print.DeviceInterface;
    using Torlafen.Print.OEM;

    public interface IDevice : IDisposable
    {
        string                 CodeName     { get; }
        SystemStatus           CurrentState { get; }
        IDeviceId              DeviceEnum   { get; }
        string                 DeviceName   { get; }
        bool                   IsOnline     { get; }
        Task<bool>             UpdateStatusAsync();
        
        IConnectToDevice       Connection    { get; }
        IReadDevice            ReadInterface { get; }
    }

    public interface IInteractDevice : IDevice, IDisposable
    {
        IInteractionInterface InteractionInterface { get; }
    }

    public interface IManagedContract<TStatus>
    {
        char         SystemState(TStatus status);
        bool         HasPowerupButton { get; }
        SystemStatus ParseStatus(TStatus status);
    }
}
