namespace Torlafen.Installer.Application.ViewModel
{
    /// <summary>
    /// The pages of the installer, in the order the flow walks them.
    /// </summary>
    public enum InstallerPage
    {
        Select,
        Setup,
        MissingConnection,
        Choose,
        PTCreateLicense,
        InstallDriver,
        SelectConnectionType,
        UsbPrinterInstallation,
        NetworkPrinterInstallation,
        InstallSoftware,
        BartenderInstall,
        Register,
        SyranexWorkstationInstall,
        Finish,
    }
}
