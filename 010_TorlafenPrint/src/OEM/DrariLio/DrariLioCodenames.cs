namespace Torlafen.Print.OEM.DrariLio
{
    using global::Torlafen.OEMSet.José;
    using global::Torlafen.OEMSet.José.DrariLio;

    public class DrariLioCodenames : ReflectionSwitcher<DrariLioDevices, string>, IDrariLioSwitcher<string>
    {
        public string CIJ4800 { get; } = "CIJ4800";
    }
}
