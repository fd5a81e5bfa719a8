using System.Threading.Tasks;
namespace Torlafen.Print.Modules
{
    public interface IFactoryDefaults
    {
        //--FactoryDefaults
        /// <summary>
        /// Asynchronous method to save current settings as the factory default.
        /// <returns>Returns true if operation was success, otherwise false</returns>
        /// </summary>
        Task<bool> SaveFactoryDefaultsAsync();
        /// <summary>
        /// Asynchronous method to restore original factory default settings on printer.
        /// <returns>Returns true if operation was success, otherwise false</returns>
        /// </summary>
        Task<bool> RestoreFactoryDefaultsAsync();
    }
}
