namespace Torlafen.Print.Modules.Ribbon
{
    public interface IRibbonPrinter : Printers.ITorlafenPrinter
    {
        IRibbonModule Ribbon { get; }
    }
}
