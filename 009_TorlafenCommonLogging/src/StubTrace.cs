/*
 * No-op ITrace: each writer and AssociateSource does nothing. TraceSource is never set, so it
 * stays null. The members can only be called through an ITrace reference.
 */
using System.Diagnostics;

namespace Torlafen.Common.Logging
{
	public class StubTrace : ITrace
	{
		#region Public Properties

		TraceSource ITrace.TraceSource { get; }

		#endregion Public Properties

		#region Implements ITrace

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

		#endregion Implements ITrace
	}
}
