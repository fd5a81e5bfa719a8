namespace Torlafen.Print.OEM.DrariLio
{
    /// <summary>
    /// This interface implements access to the <see cref="CIJ4800"/> model enumeration variables.
    /// </summary>
    /// <typeparam name="T"></typeparam>
    public interface IDrariLioSwitcher<T> : IModelSwitch<DrariLioDevices, T>
    {
        /// <summary>
        /// <see cref="DrariLioDevices.CIJ4800"/> enumeration
        /// </summary>
        T CIJ4800 { get; }
    }
}
