namespace Torlafen.Print.OEM.Welvilin
{
    using global::Torlafen.OEMSet.José;
    using global::Torlafen.OEMSet.José.Welvilin;

    public class WelvilinCodeNames : ReflectionSwitcher<WelvilinDevices, string>, IWelvilinSwitcher<string>
    {
        public string CLPv8 { get; } = "CLP-V8";
    }
}
