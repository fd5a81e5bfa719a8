/*
 * Gives the Welvilin code name; CLPv8 maps to "CLP-V8", matching its driver name.
 */
namespace Torlafen.Print.OEM.Welvilin
{

    public class WelvilinCodeNames : ReflectionSwitcher<WelvilinDevices, string>, IWelvilinSwitcher<string>
    {
        public string CLPv8 { get; } = "CLP-V8";
    }
}
