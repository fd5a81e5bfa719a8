namespace Torlafen.Print
{
    /// <summary>
    /// Marks the printers that print on label stock.
    /// </summary>
    public interface ILabelPrinter : ITorlafenPrinter
    {
    }
}
