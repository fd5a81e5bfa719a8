namespace Torlafen.Print
{
    /// <summary>
    /// Defines the functions required to subscribe from device-manager.
    /// </summary>
    public interface IDeviceInstance
    {
        string ClassUri { get; }
        string InstanceUri { get; }
    }
}
