namespace Torlafen.Print.Modules.EatDataMode
{
    /// <summary>
    /// API contract
    /// </summary>
    public interface IEatDataContract<TStatus>
    {
        byte EatDataByte(TStatus status);
    }
}
