/*
 * Describes the CLPv8 driver package: the name CLP-V8 with the LP_140_d.dll, CLP-V8.inf and
 * LP_Catalyst.ini file names.
 */
namespace Torlafen.Print.OEM.Welvilin
{
    using Modules;

    public class WelvilinDrivers : ReflectionSwitcher<WelvilinDevices, IDriverInfo>, IWelvilinSwitcher<IDriverInfo>
    {
        public IDriverInfo CLPv8 { get; } = new PrinterDriverInfo("CLP-V8", "LP_140_d.dll", "CLP-V8.inf", "LP_Catalyst.ini");
    }
}
