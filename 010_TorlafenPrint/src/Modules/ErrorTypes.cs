/*
 * Three error categories, with FirmwareError as 0, GeneratedError as 1 and Warning as 2.
 */
namespace Torlafen.Print.Modules
{
    public enum ErrorTypes
    {
        FirmwareError,
        GeneratedError,
        Warning
    }
}
