namespace Torlafen.Print.Modules
{
    public interface IVirtualButtons
    {
        /// <summary>
        /// This starts a Feed Movement. It will move the ribbon and stock as far as it is configured for it.
        /// </summary>
        /// <returns>Returns if the feed movement successfully started</returns>
        bool Feed();
        /// <summary>
        /// This will toggle the printer's pause/ready state.
        /// </summary>
        /// <returns>Returns if the pause/ready toggle successfully completed</returns>
        bool TogglePause();
        /// <summary>
        /// This begins the unloading process of the stock. Cassette Printers may attempt to cut and return the stock.
        /// Roll fed printers may attempt to feed the stock onto the rear core if possible. AFD cassettes will need to
        /// evaict their cassette using the EjectNow command. 
        /// </summary>
        /// <returns>Returns if the unload successfully started</returns>
        bool Unload();

    }
}
