/*
 * Log message that returns the string it was constructed with, unchanged, from both GetMessage and
 * ToString.
 */
namespace Torlafen.Common.Logging
{
    public class BasicMessage : IMessage
    {
        public BasicMessage(string message)
        {
            GivenMessage = message;
        }

        public string GivenMessage { get; }

        public string GetMessage()
        {
            return GivenMessage;
        }

        public override string ToString()
        {
            return GivenMessage;
        }
    }
}
