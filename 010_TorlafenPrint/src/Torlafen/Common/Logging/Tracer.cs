/*
 * Sends log messages to a TraceSource that callers attach through AssociateSource. Every level
 * method, in its string or IMessage form, renders the message, traces it at the matching
 * TraceEventType and then flushes the source. Until a source is attached, every call does nothing.
 */
using Torlafen.Common.Utilities;
using System;
using System.Diagnostics;

namespace Torlafen.Common.Logging
{
    internal class Tracer : ITrace
    {
        /// <summary>
        /// OBJECT INTERNALS
        /// </summary>

        public TraceSource TraceSource { get; private set; }
        /// <summary>
        /// Replaces any previous source; a null source silences later calls again.
        /// </summary>
        public void AssociateSource(TraceSource source)
        {
            TraceSource = source;
        }

        #region Interface Functions
        /// <summary>
        /// The string overloads wrap the text in a BasicMessage and then take the IMessage path.
        /// </summary>
        public void Critical(string message)
        {
            Critical(new BasicMessage(message));
        }

        public void Critical(IMessage message)
        {
            // Every level traces and then flushes at once, so the listener buffers are written out
            // after each message.
            QueueMessage(TraceEventType.Critical, message);
            Flush();
        }

        public void Error(string message)
        {
            Error(new BasicMessage(message));
        }

        public void Error(IMessage message)
        {
            QueueMessage(TraceEventType.Error, message);
            Flush();
        }

        public void Info(string message)
        {
            Info(new BasicMessage(message));
        }

        public void Info(IMessage message)
        {
            QueueMessage(TraceEventType.Information, message);
            Flush();
        }

        // Obsolete. Use individual functions
        [Obsolete]
        public void SendMessage(IMessage message, TraceLevel traceLevel)
        {
            // Converts the local TraceLevel to a TraceEventType through EnumUtil.CopyEnum before
            // tracing.
            QueueMessage(EnumUtil.CopyEnum<TraceLevel, TraceEventType>(traceLevel), message);
            Flush();
        }

        public void Verbose(string message)
        {
            Verbose(new BasicMessage(message));
        }

        public void Verbose(IMessage message)
        {
            QueueMessage(TraceEventType.Verbose, message);
            Flush();
        }

        public void Warning(string message)
        {
            Warning(new BasicMessage(message));
        }

        public void Warning(IMessage message)
        {
            QueueMessage(TraceEventType.Warning, message);
            Flush();
        }
        #endregion

        private void Flush()
        {
            TraceSource?.Flush();
        }

        /// <summary>
        /// Override to specify how to sequence the message.
        /// </summary>
        /// <param name="message"></param>
        /// <returns></returns>
        protected virtual string GetMessageString(IMessage message)
        {
            return message.GetMessage();
        }


        private void QueueMessage(TraceEventType level, IMessage message)
        {
            // The null-conditional call also skips evaluating its arguments, so without a source
            // the message is never rendered. The event id is always 1, and a null rendering
            // becomes empty text.
            TraceSource?.TraceEvent(level, 1, GetMessageString(message) ?? "");
        }
    }
}
