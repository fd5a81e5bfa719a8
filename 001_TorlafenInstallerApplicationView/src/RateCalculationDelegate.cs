namespace Torlafen.Installer.Application.ViewModel
{
    /// <summary>
    /// The speed, per millisecond, at which a PercentAnimation moves from its current value.
    /// </summary>
    public delegate double RateCalculationDelegate(double current, double from, double to);
}
