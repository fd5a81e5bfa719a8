namespace Torlafen.Print.Modules
{
    /// <summary>
    /// Provides the I(nk) value for each ink color.
    /// </summary>
    /// <typeparam name="T">The generic type for each I(nk) value.</typeparam>
    public interface IInkValues<T>
    {
        T Cyan { get; }
        T Magenta { get; }
        T Yellow { get; }

        T Maximum { get; }
        T Minimum { get; }
    }
}
