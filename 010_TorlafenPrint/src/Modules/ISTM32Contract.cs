/*
 * Two status readers: one returns version and date as raw byte arrays, the other returns them as
 * strings.
 */
namespace Torlafen.Print.Modules
{
    /// <summary>
    /// API contract
    /// </summary>
    public interface ISTM32Contract<TStatus>
    {
        byte[] STM32Version(TStatus status);
        byte[] Stm32FirmwareDate(TStatus status);
    }

    public interface IStm32OnlyContract<TStatus>
    {
        string GetFirmwareVersion(TStatus status);
        string GetFirmwareDate(TStatus status);
    }
}
