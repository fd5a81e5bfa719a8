namespace Torlafen.Print.Modules.Errors
{
    /// <summary>
    /// Applies to any printer that has firmware errors
    /// </summary>
    public interface IHaveErrors : Printers.IDevice
    {

        IDeviceErrors DeviceErrors { get; }
    }

}
