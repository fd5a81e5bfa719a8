using System.Diagnostics;

namespace Torlafen.Common.Logging
{
    /// <summary>
    /// Represents a class that socializes logging of various
    /// message formats via different levels
    /// </summary>
    public interface ITrace
    {
        void AssociateSource(TraceSource source);
        TraceSource TraceSource { get; }
        void Critical(string message);
        void Critical(IMessage message);
        void Error(string message);
        void Error(IMessage message);
        void Info(string message);
        void Info(IMessage message);

        /// <summary>
        /// This will be deprecated soon
        /// </summary>
        /// <param name="message"></param>
        /// <param name="traceLevel"></param>
        [System.Obsolete("Use the available message overrides instead.")]
        void SendMessage(IMessage message, TraceLevel traceLevel);
        void Verbose(string message);
        void Verbose(IMessage message);
        void Warning(string message);
        void Warning(IMessage message);
    }
}
