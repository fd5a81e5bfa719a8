/*
 * Reads error bytes from a status, while CastErrors instead takes an int and produces the error
 * type.
 */
namespace Torlafen.Print.Modules.Errors
{
    /// <summary>
    /// API contract
    /// </summary>
    public interface IErrorContract<TStatus,TErrors>
    {
        TErrors CastErrors(int errorBytes);
        byte[] ErrorBytes(TStatus status);
    }
}
