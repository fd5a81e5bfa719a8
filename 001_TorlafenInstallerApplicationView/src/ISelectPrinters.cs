namespace Torlafen.Installer.Application.ViewModel
{
    /// <summary>
    /// The printer selection page; SelectedPrinter is null until a model is chosen.
    /// </summary>
    public interface ISelectPrinters
    {
        PrinterModel? SelectedPrinter { get; }
    }
}
