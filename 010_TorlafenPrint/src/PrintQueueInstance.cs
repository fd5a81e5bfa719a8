/*
 * Describes one print queue read from the registry by pairing its queue name, driver and port
 * info. It sorts the port into a PortTypes value by the type of its info object, builds the path
 * of the queue's ini file, and matches instance IDs without regard to case.
 */
namespace Torlafen.Print
{
    using System.Diagnostics;

    [DebuggerDisplay("{ToString()}")]
    public record PrintQueueInstance(string QueueInstanceID, string QueueName, string DriverName, IPortInfo PortInfo)
    {
        /// <summary>
        /// Any port info type not listed here, such as GenericPortInfo, maps to NotHandled.
        /// </summary>
        public PortTypes PortType =>
            PortInfo switch {
                TcpIpPortInfo _ => PortTypes.TCP_IP,
                UsbDevicePortInfo _ => PortTypes.USB,
                PTNetPortInfo _ => PortTypes.PTNet,
                InternetPrintProviderPortInfo _ => PortTypes.InternetPrintProvider,
                _ => PortTypes.NotHandled
            };

        public override string ToString()
        {
            return $"Queue: {this.QueueName}, Driver: {this.DriverName}, ID: {this.QueueInstanceID}, Port: {this.PortInfo}";
        }

        public string GetIniFilePath()
        {
            // Example: driver D and queue Q give the path PTI\Drivers\D\Q.ini under the common
            // application data folder.
            return
                $@"{System.Environment.GetFolderPath(System.Environment.SpecialFolder.CommonApplicationData)}\PTI\Drivers\{this.DriverName}\{this.QueueName}.ini";
        }

        public bool InstanceEquals(string instanceId)
        {
            return string.Equals(instanceId, this.QueueInstanceID, System.StringComparison.InvariantCultureIgnoreCase);
        }
    }
}
