namespace Torlafen.Print.Modules
{
    using Torlafen.Print.DeviceInterface;

    /// <summary>
    /// This is intended to be used by any class that wants to obtain STM32-sourced properties from
    /// a printing device.
    /// </summary>
    /// <typeparam name="TStatus">The structure holding the status bytes for the printer.</typeparam>
    public class Stm32Only<TStatus> : IInterfaceChip
    {
        public Stm32Only(IReadState<TStatus> printer, IStm32OnlyContract<TStatus> contract)
        {
            this.Printer = printer;
            this.Contract = contract;
        }

        public IReadState<TStatus> Printer { get; }

        public IStm32OnlyContract<TStatus> Contract { get; }

        public DatedVersion FirmwareVersion
        {
            get
            {
                var status = this.Printer.GetCachedStatus();
                var firmwareString = this.Contract.GetFirmwareVersion(status);
                var firmwareDateString = this.Contract.GetFirmwareDate(status);
                return DatedVersion.ParseString(firmwareString, firmwareDateString, "MMM dd yyyy");
            }
        }
    }
}
