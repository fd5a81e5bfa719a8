namespace Torlafen.Print.PrinterDefinitions.LX600
{
    /// <summary>
    /// System page offsets written through the system page builder.
    /// </summary>
    public enum SystemPageCommand : byte
    {
        SetDyeLowThreshold = 39,
        SetPigmentLowThreshold = 41
    }
}
