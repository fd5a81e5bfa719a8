namespace Torlafen.Print.Printers.Freddie
{
    /// <summary>
    /// Carousel move codes sent with the carousel move command. No caller names a movement, so none is listed.
    /// </summary>
    public enum CarouselMovements : byte
    {
    }
}
