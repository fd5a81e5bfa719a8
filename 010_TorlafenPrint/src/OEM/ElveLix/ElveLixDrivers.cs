/*
 * Driver info for each ElveLix model: display name, driver library, installer file and settings
 * file, picked from the property that shares the model's name.
 */
namespace Torlafen.Print.OEM.ElveLix
{
    using Modules;

    public class ElveLixDrivers : ReflectionSwitcher<ElveLixDevices, IDriverInfo>, IElvelixSwitcher<IDriverInfo>
    {
        public IDriverInfo IColor200 { get; } = new PrinterDriverInfo("iColor 200 Label", "iColor200_d.dll", "iColor200.inf", "pt_lp910.ini");

        public IDriverInfo IColor250 { get; } = new PrinterDriverInfo("IColor 250 Label", "iColor250_d.dll", "IColor250.inf", "pt_lp610.ini");
    }
}
