namespace Torlafen.Installer
{
    /// <summary>
    /// The software titles the installer knows. Manifest entries match them by name.
    /// </summary>
    public enum SoftwareTitle
    {
        PrintHub,
        Snap,
        Updater,
        PTCreate,
        PTCreatePro,
        PTLab,
        PTTemplate,
        ElveLixPrintHub,
        ElveLixUpdater,
        CustomCut,
        SyranexPrintHub,
        SyranexUpdater,
        HTPrintManage,
        HTUpdater,
        PTCreateGo,
        PTCreateLab,
        VendorUpdater,
        SAILRegService,
        Updater2Go,
        EvrivikUpdater,
        SAIL,
        SCP,
        Syranex,
        Seagull,
        Evrivik,
    }
}
