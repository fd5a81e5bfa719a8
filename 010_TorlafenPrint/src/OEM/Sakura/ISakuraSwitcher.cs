namespace Torlafen.Print.OEM.Sakura
{
    /// <summary>
    /// This interface implements access to the Sakura model enumeration variables.
    /// </summary>
    /// <typeparam name="T"></typeparam>
    public interface ISakuraSwitcher<T> : IModelSwitch<SakuraDevices, T>
    {
        /// <summary>
        /// <see cref="SakuraDevices.SmartWriteCassetteEvo"/> enumeration
        /// </summary>
        T SmartWriteCassetteEvo { get; }

        /// <summary>
        /// <see cref="SakuraDevices.SmartWriteCassette"/> enumeration
        /// </summary>
        T SmartWriteCassette { get; }

        /// <summary>
        /// <see cref="SakuraDevices.SmartWriteSlide"/> enumeration
        /// </summary>
        T SmartWriteSlide { get; }
    }
}
