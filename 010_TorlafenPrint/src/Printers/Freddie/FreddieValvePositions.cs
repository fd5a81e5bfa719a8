namespace Torlafen.Print.Printers.Freddie
{
    /// <summary>
    /// Valve positions, valued as the valve status characters of status B.
    /// </summary>
    public enum FreddieValvePositions : byte
    {
        Closed = (byte)'H',
        Small = (byte)'S',
        Big = (byte)'B'
    }
}
