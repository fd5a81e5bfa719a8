namespace Torlafen.Print.Printers.EddieDefinitions
{
    /// <summary>
    /// Marks the Eddie status contract; it names no members of its own.
    /// </summary>
    public interface IStatusEddie
    {
    }
}
