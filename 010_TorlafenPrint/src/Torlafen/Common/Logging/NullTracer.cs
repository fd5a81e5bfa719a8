/*
 * Implements ITrace with every member explicit and empty, so each message is dropped and
 * TraceSource is null. Because the implementation is explicit, its members can be reached only
 * through an ITrace reference, not through a NullTracer variable.
 */
using System.Diagnostics;

namespace Torlafen.Common.Logging
{
    internal class NullTracer : ITrace
    {
        TraceSource ITrace.TraceSource => null;

        void ITrace.AssociateSource(TraceSource source)
        {

        }

        void ITrace.Critical(string message)
        {

        }

        void ITrace.Critical(IMessage message)
        {

        }

        void ITrace.Error(string message)
        {

        }

        void ITrace.Error(IMessage message)
        {

        }

        void ITrace.Info(string message)
        {

        }

        void ITrace.Info(IMessage message)
        {

        }

        void ITrace.SendMessage(IMessage message, TraceLevel traceLevel)
        {

        }

        void ITrace.Verbose(string message)
        {

        }

        void ITrace.Verbose(IMessage message)
        {

        }

        void ITrace.Warning(string message)
        {

        }

        void ITrace.Warning(IMessage message)
        {

        }
    }
}
