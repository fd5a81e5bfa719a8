namespace Torlafen.Print.OEM.DrariLio
{
    using global::Torlafen.OEMSet.José;
    using global::Torlafen.OEMSet.José.DrariLio;

    public class DrariLioConcreteTypes : ReflectionSwitcher<DrariLioDevices, System.Type>, IDrariLioSwitcher<System.Type>
    {
        public System.Type CIJ4800 { get; } = typeof(CIJ4800);
    }
}
