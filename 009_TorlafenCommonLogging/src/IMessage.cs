/*
 * Contract for any log message that can render itself as text.
 */
namespace Torlafen.Common.Logging
{
    public interface IMessage
    {
        string GetMessage();
    }
}
