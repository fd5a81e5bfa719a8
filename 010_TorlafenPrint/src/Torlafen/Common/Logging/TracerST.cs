/*
 * A process-wide singleton that forwards every ITrace call to one private Tracer. A source
 * attached through AssociateSource on Instance is therefore shared by every caller that logs
 * through Instance.
 */
using System.Diagnostics;

namespace Torlafen.Common.Logging
{
    internal class TracerST : ITrace
    {
        /// <summary>
        /// Created by the static initializer; because the constructor is private, this is the only
        /// instance.
        /// </summary>
        public static TracerST Instance { get; } = new TracerST();
        /// <summary>
        /// Held as an ITrace, so each forwarded call goes through the interface to the inner
        /// Tracer.
        /// </summary>
        private ITrace Tracer { get; } = new Tracer();

        #region Object Internals
        private TracerST()
        {

        }

        /// <summary>
        /// Reads the inner tracer's source, which stays null until AssociateSource is called.
        /// </summary>
        public TraceSource TraceSource => Tracer.TraceSource;
        #endregion

        public void AssociateSource(TraceSource source)
        {
            Tracer.AssociateSource(source);
        }

        public void Critical(string message)
        {
            Tracer.Critical(message);
        }

        public void Critical(IMessage message)
        {
            Tracer.Critical(message);
        }

        public void Error(string message)
        {
            Tracer.Error(message);
        }

        public void Error(IMessage message)
        {
            Tracer.Error(message);
        }

        public void Info(string message)
        {
            Tracer.Info(message);
        }

        public void Info(IMessage message)
        {
            Tracer.Info(message);
        }

        public void SendMessage(IMessage message, TraceLevel traceLevel)
        {
            Tracer.SendMessage(message, traceLevel);
        }

        public void Verbose(string message)
        {
            Tracer.Verbose(message);
        }

        public void Verbose(IMessage message)
        {
            Tracer.Verbose(message);
        }

        public void Warning(string message)
        {
            Tracer.Warning(message);
        }

        public void Warning(IMessage message)
        {
            Tracer.Warning(message);
        }
    }
}
