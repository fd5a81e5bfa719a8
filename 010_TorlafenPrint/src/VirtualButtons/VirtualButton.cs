namespace Torlafen.Print.VirtualButtons
{
    public enum ButtonStatus
    {
        None = 0,
        Feed = 0x01,  //Feed Command
        Pause = 0x02, //Pause Command
        Unload = 0x03, //Unload Command
        End = 0x04
    }

    public enum StringCommand : byte
    {
        FeedCommand = 0x01,  //Feed Command
        PauseCommand = 0x02, //Pause Command
        UnloadCommand = 0x03, //Unload Command

        PAL = 32,
        UpdateFirmwareCommand = 0x24
    }


}
